/*
 * Exposes branding and installer text as static string properties: product and manufacturer names,
 * default server names, install-feature and license-type labels, and an auto-discovery credentials
 * string. Each property goes through one lazily created ResourceManager and passes the shared
 * Culture value. Setting Culture once therefore changes the language of every later lookup, while
 * leaving it null makes lookups follow the calling thread's CurrentUICulture. A property returns
 * whatever GetString returns, so a key absent from the resources gives null rather than an
 * exception.
 */
using System.Diagnostics;

namespace Garvanex
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Oem {
        
        /// <summary>
        /// Built on the first read of ResourceManager and reused for all later lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null until Culture is assigned, and null tells GetString to use the thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Oem() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // "Garvanex.Oem" has to match the manifest name of the embedded resource file, or
                    // every property below returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garvanex.Oem", typeof(Oem).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // No validation is done; assigning null restores the per-thread UI culture
                // behaviour.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AutoDiscoveryCredentials {
            get {
                // The string literal, not the property name, is the lookup key and must match an
                // entry in the resource file; when the chosen culture lacks that entry,
                // ResourceManager falls back through parent cultures to the neutral resources.
                return ResourceManager.GetString("AutoDiscoveryCredentials", resourceCulture);
            }
        }
        
        public static string DefaultGlobalServerName {
            get {
                // Nothing caches the returned string, so a change to Culture applies on the very
                // next read of any property.
                return ResourceManager.GetString("DefaultGlobalServerName", resourceCulture);
            }
        }
        
        public static string DefaultServerName {
            get {
                return ResourceManager.GetString("DefaultServerName", resourceCulture);
            }
        }
        
        public static string FullProductName {
            get {
                return ResourceManager.GetString("FullProductName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesCoreName {
            get {
                return ResourceManager.GetString("InstallFeaturesCoreName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesGarvanexName {
            get {
                return ResourceManager.GetString("InstallFeaturesGarvanexName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesCsmName {
            get {
                return ResourceManager.GetString("InstallFeaturesCsmName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesDemoName {
            get {
                return ResourceManager.GetString("InstallFeaturesDemoName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesDependenciesName {
            get {
                return ResourceManager.GetString("InstallFeaturesDependenciesName", resourceCulture);
            }
        }
        
        public static string InstallFeaturesServerName {
            get {
                return ResourceManager.GetString("InstallFeaturesServerName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three license-type labels are looked up independently, so a culture may translate
        /// some of them and inherit the rest from the neutral resources.
        /// </summary>
        public static string LicenseTypesFreeName {
            get {
                return ResourceManager.GetString("LicenseTypesFreeName", resourceCulture);
            }
        }
        
        public static string LicenseTypesGlobalName {
            get {
                return ResourceManager.GetString("LicenseTypesGlobalName", resourceCulture);
            }
        }
        
        public static string LicenseTypesStandaloneName {
            get {
                return ResourceManager.GetString("LicenseTypesStandaloneName", resourceCulture);
            }
        }
        
        public static string ManufacturerName {
            get {
                return ResourceManager.GetString("ManufacturerName", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
    }
}
