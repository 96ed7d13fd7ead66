/*
 * Extends the DevExpress progress bar with Garvanex styling and an optional fixed caption.
 * UseDisplayText and DisplayText are stored on the control, and each setter raises
 * OnPropertiesChanged. The CustomDisplayText handler wired in the constructor then replaces the
 * shown text with DisplayText whenever UseDisplayText is on. Minimum, Maximum and
 * FlowAnimationEnabled are redeclared to forward to the settings object without being serialized
 * at control level.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Represents a control that serves as a graphical representation of a task being performed
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexProgressBar : DevExpress.XtraEditors.ProgressBarControl, IGarvanexBaseControl
    {
        private bool _useDisplayText;
        private string _displayText;

        public GarvanexProgressBar()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Default
            };
            // Without this subscription, the two display-text properties would have no effect on
            // what is drawn.
            CustomDisplayText += GarvanexProgressBar_CustomDisplayText;
        }

        /// <summary>
        /// Forwards to the settings object; Hidden stops the designer from writing the value at
        /// control level.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2223:MembersShouldDifferByMoreThanReturnType", Justification = "Type redefinition needed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Minimum
        {
            get { return Properties.Minimum; }
            set { Properties.Minimum = value; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2223:MembersShouldDifferByMoreThanReturnType", Justification = "Type redefinition needed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Maximum
        {
            get { return Properties.Maximum; }
            set { Properties.Maximum = value; }
        }

        [DefaultValue(false)]
        public bool UseDisplayText
        {
            get { return _useDisplayText; }
            set
            {
                _useDisplayText = value;
                // Raises the properties-changed notification so the new flag can reach the drawn
                // text.
                OnPropertiesChanged();
            }
        }

        [DefaultValue(null)]
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                _displayText = value;
                OnPropertiesChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Usage", "CA2223:MembersShouldDifferByMoreThanReturnType", Justification = "Type redefinition needed.")]
        public new bool FlowAnimationEnabled
        {
            get { return Properties.FlowAnimationEnabled; }
            set { Properties.FlowAnimationEnabled = value; }
        }

        [UsedImplicitly]
        [Category(@"Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }


        private void GarvanexProgressBar_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // With the flag off, the text computed by the base control is kept; with it on,
            // DisplayText replaces that text even when DisplayText is null.
            if (_useDisplayText)
                e.DisplayText = _displayText;
        }
    }
}
