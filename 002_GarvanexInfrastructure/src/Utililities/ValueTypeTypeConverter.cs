/*
 * Type converter that lets a property grid expand a property and rebuild its value from edited
 * member values. CreateInstance makes a default instance of the property's type, then writes each
 * dictionary entry whose key names a writable property. Each value is converted with
 * Convert.ChangeType, and unknown or read-only keys are skipped.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Garvanex.Infrastructure.Utililities
{
	public class ValueTypeTypeConverter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			if (propertyValues == null)
				throw new ArgumentNullException("propertyValues");

			object result = Activator.CreateInstance(context.PropertyDescriptor.PropertyType);
			foreach (DictionaryEntry entry in propertyValues)
			{
				PropertyInfo pi = context.PropertyDescriptor.PropertyType.GetProperty(entry.Key.ToString());
				if (pi != null && pi.CanWrite)
				{
					pi.SetValue(result, Convert.ChangeType(entry.Value, pi.PropertyType), null);
				}
			}

			return result;
		}
	}
}
