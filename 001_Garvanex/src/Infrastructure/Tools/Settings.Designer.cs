using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Tools
{
    /// <summary>
    /// Value of defautl dialog result for ApplicationSetting 
    /// </summary>
    [Serializable]
    public class DefaultDialogResult
    {
        /// <summary>
        /// Id of dialog. Must be unique
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Value of default dialog result
        /// </summary>
        public DialogResult DialogResult { get; set; }
    }

    public class DialogSettings : global::System.Configuration.ApplicationSettingsBase
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Xml)]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public List<DefaultDialogResult> DialogResults {
            get {
                return ((System.Collections.Generic.List<DefaultDialogResult>)(this["DialogResults"]));
            }
            set {
                this["DialogResults"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [UsedImplicitly]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
    }
}
