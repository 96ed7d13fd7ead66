/*
 * Base user control with a caption label docked to the left, exposed both as the label object and
 * as localizable Caption text, leaving the rest of the control's area free.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.BaseUserControls
{
    public partial class LabelledControlBase : XtraUserControl
    {
        public LabelledControlBase()
        {
            InitializeComponent();
        }

        public LabelControl CaptionLabel
        {
            get { return _captionLabel; }
        }

        [UsedImplicitly]
        [Localizable(true)]
        public string Caption
        {
            get { return _captionLabel.Text; }
            set { _captionLabel.Text = value; }
        }
    }
}
