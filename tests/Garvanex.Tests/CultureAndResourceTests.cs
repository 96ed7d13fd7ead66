/*
 * Checks culture settings stored under the current user's registry key, the embedded images and
 * product resources, and the rule that picks a registry value from a list of hives. The tests that
 * write to the registry put back or delete what they wrote in finally blocks. The hive test also
 * writes under LocalMachine, so it needs rights to that hive.
 */
using System.Drawing;
using Garvanex.Infrastructure.Utililities;
using Microsoft.Win32;
using Xunit;

namespace Garvanex.Tests
{
    public class CultureAndResourceTests
    {
        private const string LocaleKey = "SOFTWARE\\CYTETIX\\LuxRiot\\Locale";
        private const string TestKey = "SOFTWARE\\GarvanexTests";

        /// <summary>
        /// Runs <paramref name="test"/>, then puts the current user's locale values back as they
        /// were (or removes the keys it created).
        /// </summary>
        private static void WithLocaleValues(System.Action test)
        {
            object oldDefault = null, oldAvailability = null;
            // existed records whether the vendor key was there at all; if it was not, the whole
            // tree made by the test is removed afterward, and otherwise only the two values are
            // put back.
            var existed = Registry.CurrentUser.OpenSubKey("SOFTWARE\\CYTETIX") != null;
            using (var key = Registry.CurrentUser.OpenSubKey(LocaleKey))
                if (key != null)
                {
                    oldDefault = key.GetValue("Default");
                    oldAvailability = key.GetValue("Availability");
                }
            try
            {
                test();
            }
            finally
            {
                if (!existed)
                    Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\CYTETIX", false);
                else
                    using (var key = Registry.CurrentUser.CreateSubKey(LocaleKey))
                    {
                        // A value that was absent before is deleted rather than left holding the
                        // test's data; passing false lets DeleteValue skip a value that is
                        // missing.
                        if (oldDefault == null) key.DeleteValue("Default", false); else key.SetValue("Default", oldDefault);
                        if (oldAvailability == null) key.DeleteValue("Availability", false); else key.SetValue("Availability", oldAvailability);
                    }
            }
        }

        [Fact]
        public void J39_PreferredAndAvailableCulturesComeFromTheRegistry()
        {
            WithLocaleValues(() =>
            {
                // 1049 is the LCID of Russian (Russia), so the stored preference reads back with
                // the language ru.
                CultureInfoConfiguration.SetPreferredCultureInfo(1049);
                var preferred = CultureInfoConfiguration.GetPreferredCultureInfo();
                Assert.Equal("ru", preferred.TwoLetterISOLanguageName);
                Assert.Equal(1049, preferred.LCID);

                using (var key = Registry.CurrentUser.CreateSubKey(LocaleKey))
                {
                    // Availability is a comma list of LCIDs; the entry x is skipped, and the
                    // result checked below is ru-RU, de-DE and then en, which appears although it
                    // is not listed.
                    key.SetValue("Availability", "1049,x,1031");
                    // With Default set to 0 the preferred culture reads as en, as the last assert
                    // shows.
                    key.SetValue("Default", 0, RegistryValueKind.DWord);
                }
                var available = CultureInfoConfiguration.GetAvailableCultureInfos();
                Assert.Equal(new[] { "ru-RU", "de-DE", "en" }, System.Linq.Enumerable.Select(available, x => x.Name));
                Assert.Equal("en", CultureInfoConfiguration.GetPreferredCultureInfo().Name);
            });
        }

        [Fact]
        public void J40_ImagesAndOemResourcesLoad()
        {
            // The alert background must load as a Bitmap 16 pixels wide.
            var image = Images.bg_150_alert;
            Assert.IsType<Bitmap>(image);
            Assert.Equal(16, image.Width);
            Assert.NotNull(Images.icon_16_add);
            Assert.Equal("LuxRiot", Oem.ProductName);
            Assert.Equal("CYTETIX", Oem.ManufacturerName);
            Assert.Null(Oem.FullProductName);
        }

        [Fact]
        public void GetRegistryValue_FirstHiveWithAValueOfTheTypeWins()
        {
            var hives = new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine };
            try
            {
                using (var user = Registry.CurrentUser.CreateSubKey(TestKey))
                using (var machine = Registry.LocalMachine.CreateSubKey(TestKey))
                {
                    user.SetValue("Level", 2);
                    machine.SetValue("Level", 1);
                    user.SetValue("Text", "user");
                    machine.SetValue("Text", 5);
                    machine.SetValue("Only", 7);
                }

                // Level is an integer in both hives, so the first hive in the list wins: 2 from
                // CurrentUser, or 1 when LocalMachine comes first.
                Assert.Equal(2, Misc.GetRegistryValue(hives, TestKey, "Level", RegistryView.Default, 0));
                Assert.Equal(1, Misc.GetRegistryValue(new[] { RegistryHive.LocalMachine, RegistryHive.CurrentUser }, TestKey, "Level", RegistryView.Default, 0));
                Assert.Equal(7, Misc.GetRegistryValue(hives, TestKey, "Only", RegistryView.Default, 0));
                // Text in CurrentUser is a string, not the int type of the default 0, so it is
                // passed over and LocalMachine's 5 is returned; the type of the default picks
                // which values count.
                Assert.Equal(5, Misc.GetRegistryValue(hives, TestKey, "Text", RegistryView.Default, 0));
                // A missing value, or a missing key on the next line, gives back the default: -1
                // or "none".
                Assert.Equal(-1, Misc.GetRegistryValue(hives, TestKey, "Missing", RegistryView.Default, -1));
                Assert.Equal("none", Misc.GetRegistryValue(hives, TestKey + "\\Absent", "Level", RegistryView.Default, "none"));
            }
            finally
            {
                // Passing false means no exception when a key is absent, so cleanup also works
                // after a write that failed partway.
                Registry.CurrentUser.DeleteSubKeyTree(TestKey, false);
                Registry.LocalMachine.DeleteSubKeyTree(TestKey, false);
            }
        }
    }
}
