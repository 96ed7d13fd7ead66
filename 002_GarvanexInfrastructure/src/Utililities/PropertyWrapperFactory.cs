using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Creates property wrappers from a PropertyInfo or from a property selector such as x =&gt; x.Name.
	/// </summary>
	public static class PropertyWrapperFactory
	{
		public static IPropertyWrapper CreatePropertyWrapper(PropertyInfo property)
		{
			return new PropertyWrapper<object, object>(property);
		}

		public static IPropertyWrapper CreatePropertyWrapper<TObject, TProperty>(Expression<Func<TObject, TProperty>> selectorExpression)
		{
			return CreatePropertyWrapper(selectorExpression, false);
		}

		public static PropertyWrapper<TObject, TProperty> CreatePropertyWrapper<TObject, TProperty>(Expression<Func<TObject, TProperty>> selectorExpression, bool nonPublic)
		{
			return new PropertyWrapper<TObject, TProperty>(selectorExpression.GetPropertyInfo(), nonPublic);
		}
	}
}
