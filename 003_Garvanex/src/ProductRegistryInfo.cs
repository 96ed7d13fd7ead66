/*
 * Holds the product's registry key paths and value names as compile-time constants, so callers
 * share one spelling. The locale key and its "Default" and "Availability" names match the literals
 * CultureInfoConfiguration reads and writes.
 */
namespace Garvanex
{
    public static class ProductRegistryInfo
    {
        /// <summary>
        /// Hive prefix in the form Registry.SetValue expects, combined with a relative path as
        /// HKEY_CURRENT_USER + "\\" + REGISTRY_LOCALE_KEY.
        /// </summary>
        public const string HKEY_CURRENT_USER           = "HKEY_CURRENT_USER";

        /// <summary>
        /// Each subkey repeats the full path, so changing REGISTRY_ROOT does not move the others.
        /// </summary>
        public const string REGISTRY_ROOT               = "SOFTWARE\\CYTETIX\\LuxRiot";
        public const string REGISTRY_ROOT_FR            = "SOFTWARE\\CYTETIX\\LuxRiot\\FR";
        public const string REGISTRY_ROOT_FR2           = "SOFTWARE\\CYTETIX\\LuxRiot\\FR2";
        public const string REGISTRY_ROOT_LPR           = "SOFTWARE\\CYTETIX\\LuxRiot\\LPR";
        public const string REGISTRY_ROOT_VCA           = "SOFTWARE\\CYTETIX\\LuxRiot\\VCA";
        public const string REGISTRY_ROOT_VMS           = "SOFTWARE\\CYTETIX\\LuxRiot\\VMSClient";
        public const string REGISTRY_ROOT_VIDEOGUARD    = "SOFTWARE\\CYTETIX\\LuxRiot\\VideoGuardService";

        public const string REGISTRY_LOCALE_KEY         = "SOFTWARE\\CYTETIX\\LuxRiot\\Locale";
        public const string REGISTRY_LOCALE_DEFAULT     = "Default";
        public const string REGISTRY_LOCALE_INSTALL     = "Install";
        public const string REGISTRY_AVAILABLE_LOCALES  = "Availability"; 

        public const string REGISTRY_SERVER_KEY         = "SOFTWARE\\CYTETIX\\LuxRiot\\Server";
        public const string REGISTRY_CONFIGURATIONDIRECTORY = "Configuration Directory";

        public const string REGISTRY_CLIENT_KEY         = "SOFTWARE\\CYTETIX\\LuxRiot\\Client";
        public const string REGISTRY_USERMANUALPATH     = "AdministrationGuidePath";       
    }
}
