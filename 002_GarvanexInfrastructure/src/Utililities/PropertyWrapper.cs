using System.Reflection;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Typed access to one property; with nonPublic, non-public accessors (such as a private
	/// setter) are used too.
	/// </summary>
	public class PropertyWrapper<TObject, TProperty> : IPropertyWrapper
	{
		private readonly MethodInfo _getter;
		private readonly MethodInfo _setter;

		public PropertyWrapper(PropertyInfo property, bool nonPublic = false)
		{
			Name = property.Name;
			_getter = property.GetGetMethod(nonPublic);
			_setter = property.GetSetMethod(nonPublic);
		}

		public string Name { get; private set; }

		public TProperty Get(TObject obj)
		{
			return (TProperty)_getter.Invoke(obj, null);
		}

		public void Set(TObject obj, TProperty value)
		{
			_setter.Invoke(obj, new object[] { value });
		}

		object IPropertyWrapper.Get(object obj)
		{
			return Get((TObject)obj);
		}
	}
}
