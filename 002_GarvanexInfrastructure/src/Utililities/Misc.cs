using Microsoft.Win32;

namespace Garvanex.Infrastructure.Utililities
{
	public static class Misc
	{
		/// <summary>
		/// Reads a registry value from the first hive, in the given order, whose key holds a value
		/// of that name and type; <paramref name="defaultValue"/> when none does.
		/// </summary>
		public static T GetRegistryValue<T>(RegistryHive[] hives, string keyPath, string valueName, RegistryView view, T defaultValue)
		{
			foreach (var hive in hives)
			{
				using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
				using (var key = baseKey.OpenSubKey(keyPath))
				{
					if (key == null)
						continue;
					var value = key.GetValue(valueName);
					if (value is T)
						return (T)value;
				}
			}

			return defaultValue;
		}
	}
}
