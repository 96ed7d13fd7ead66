/*
 * Looks up a settings property by exact name and returns its value, or a caller-supplied default
 * when no property has that name.
 */
using System.Configuration;
using System.Linq;

namespace Garvanex.Infrastructure.Tools
{
    public static class ApplicationSettingsTools
    {
        public static T GetValueOrDefault<T>(this ApplicationSettingsBase settings, string name, T @default = default(T))
        {
            if (!settings.HasProperty(name))
            {
                return @default;
            }

            // The stored value is cast, not converted, so a value of a type other than T throws.
            return (T)settings[name];
        }

        public static bool HasProperty(this ApplicationSettingsBase settings, string name)
        {
            return settings.Properties.Cast<SettingsProperty>().Any(property => property.Name == name);
        }
    }
}
