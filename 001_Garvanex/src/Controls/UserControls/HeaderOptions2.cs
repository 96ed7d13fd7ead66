/*
 * A bag of header settings that sends a named change notification through SetProperty for each
 * setter. The header control listens to these notifications and rebuilds its style and layout, so
 * any assignment here updates the header on screen. The expandable type converter lets the
 * designer edit the settings as nested properties.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;


namespace Garvanex.Controls.UserControls {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HeaderOptions2 : PropertyChangedNotifierEx {
        GarvanexViewHeaderControl.ViewHeaderControlMode _headerMode = GarvanexViewHeaderControl.ViewHeaderControlMode.CaptionLookup;
        bool _isFormHeader = true;
        /// <summary>
        /// Null and false both hide the command flow in the header control.
        /// </summary>
        private bool? _commandVisibility;
        /// <summary>
        /// Null means the header control picks its default: shown for non-form headers or
        /// StripeHeading mode, hidden otherwise.
        /// </summary>
        private bool? _lineVisibility;
        /// <summary>
        /// Kept null until set; the header control's Text getter turns null into an empty string.
        /// </summary>
        private string _text;


        [DefaultValue(null)]
        public bool? CommandVisiblity {
            get { return _commandVisibility; }
            set { SetProperty(ref _commandVisibility, value, "CommandVisiblity"); }
        }

        #region public properties
        [DefaultValue(GarvanexViewHeaderControl.ViewHeaderControlMode.CaptionLookup)]
        public GarvanexViewHeaderControl.ViewHeaderControlMode HeaderMode {
            get { return _headerMode; }
            set { SetProperty(ref _headerMode, value, "HeaderMode"); }
        }


		[DefaultValue(true)]
        public bool IsFormHeader {
            get { return _isFormHeader; }
            set { SetProperty(ref _isFormHeader, value, "IsFormHeader"); }
        }

        /// <summary>
        /// Gets or Sets the visibility of the line
        /// </summary>
        [DefaultValue(null)]
        public bool? LineVisiblity {
            get { return _lineVisibility; }
            set { SetProperty(ref _lineVisibility, value, "LineVisiblity"); }
        }


        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value, "Text"); }
        }
        #endregion
    }
}
