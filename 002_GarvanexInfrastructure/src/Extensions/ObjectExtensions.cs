using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Extensions
{
	public static class ObjectExtensions
	{
		/// <summary>
		/// The attributes of type <typeparamref name="T"/> on the enum field of
		/// <paramref name="value"/>; empty when the value names no field (such as a combination of
		/// flags).
		/// </summary>
		public static IEnumerable<T> GetEnumAttributes<T>(this Enum value) where T : Attribute
		{
			var field = value.GetType().GetField(value.ToString());
			if (field == null)
				return Enumerable.Empty<T>();
			return field.GetCustomAttributes(typeof(T), false).Cast<T>();
		}

		/// <summary>
		/// Whether <paramref name="value"/> has at least one of the bits of
		/// <paramref name="flags"/>.
		/// </summary>
		public static bool HasAnyFlag(this Enum value, Enum flags)
		{
			return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
		}
	}
}
