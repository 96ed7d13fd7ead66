/*
 * Reads and writes the user-interface locale setting stored as values under the Locale registry
 * key. The preferred culture comes from the "Default" DWORD, looked up with the current-user hive
 * listed ahead of the machine hive, and falls back to "en" when that value reads as zero or names
 * no usable culture. The available list parses the comma-separated "Availability" string into
 * cultures and makes sure "en" is among them. The setter writes only to the current-user hive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Utililities;
using Microsoft.Win32;
using Misc = Garvanex.Infrastructure.Utililities.Misc;

namespace Garvanex
{
    public static class CultureInfoConfiguration
    {
        public const string DEFAULT_LOCALE_NAME = "en";

        public static System.Globalization.CultureInfo GetPreferredCultureInfo()
        {
            var languageCode = Misc.GetRegistryValue<int>(new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine }, "SOFTWARE\\CYTETIX\\LuxRiot\\Locale", "Default", RegistryView.Default, 0);

            try
            {
                if (languageCode == 0)
                    return new System.Globalization.CultureInfo(DEFAULT_LOCALE_NAME);

                var result = new System.Globalization.CultureInfo(languageCode);

                // Climbs to the outermost parent that shares this LCID, stopping before the
                // invariant culture; a parent with a different LCID ends the loop, so 1033 stays
                // "en-US" because its parent "en" has LCID 9.
                while (!object.Equals(result.Parent, System.Globalization.CultureInfo.InvariantCulture)
                        && result.Parent.LCID == languageCode)
                    result = result.Parent;

                return result;
            }
            catch (Exception)
            { }

            return new System.Globalization.CultureInfo(DEFAULT_LOCALE_NAME);
        }

        public static IList<System.Globalization.CultureInfo> GetAvailableCultureInfos()
        {
            var result = new List<System.Globalization.CultureInfo>();

            var localesText = Misc.GetRegistryValue<string>(new[] {RegistryHive.CurrentUser, RegistryHive.LocalMachine}, "SOFTWARE\\CYTETIX\\LuxRiot\\Locale", "Availability", RegistryView.Default, null);

            if (!string.IsNullOrWhiteSpace(localesText))
            {
                foreach (var language in localesText.Split(','))
                {
                    int languageCode;
                    // Non-numeric items such as "en-US", or the empty item in "1033,,1036", are
                    // skipped.
                    if (!int.TryParse(language, out languageCode))
                        continue;

                    var culture = new System.Globalization.CultureInfo(languageCode);

                    while (!object.Equals(culture.Parent, System.Globalization.CultureInfo.InvariantCulture)
                            && culture.Parent.LCID == languageCode)
                        culture = culture.Parent;

                    result.Add(culture);
                }
            }

            // "en" is appended last only when no entry has its LCID, so a missing or empty value
            // yields just ["en"]; duplicate entries are kept.
            if (result.All(x => x.LCID != System.Globalization.CultureInfo.GetCultureInfo(DEFAULT_LOCALE_NAME).LCID))
                result.Add(new System.Globalization.CultureInfo(DEFAULT_LOCALE_NAME));

            return result;
        }

        public static void SetPreferredCultureInfo(int lcid)
        {
            // Writing 0 makes the next GetPreferredCultureInfo return "en".
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\CYTETIX\\LuxRiot\\Locale", "Default", lcid, RegistryValueKind.DWord); 
        }

    }
}
