/*
 * Shows a caption label stacked above an auto-height description label, passing text and
 * visibility through to both. Like DetailedCheckbox, it caches GetPreferredSize results per
 * proposed size and drops the whole cache whenever this control lays out. Repeated measurements
 * within one pass therefore cost a single base call each.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.BaseUserControls
{
    public partial class DetailedLabel : XtraUserControl
    {
        /// <summary>
        /// Holds at most one entry per distinct proposed size between two layouts.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();
        
        public DetailedLabel()
        {
            InitializeComponent();

            Layout += DetailedLabel_Layout;
        }

        private void DetailedLabel_Layout(object sender, LayoutEventArgs e)
        {
            // Clearing here means hidden labels or new text are measured afresh on the next query,
            // not answered from an earlier pass.
            _preferredSizes.Clear();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size;
            // On a hit this returns early; on a miss the base measurement below is stored under
            // the same key, so a second query for (472, 0) is answered from the map.
            if (_preferredSizes.TryGetValue(proposedSize, out size))
                return size;

            size = base.GetPreferredSize(proposedSize);
            _preferredSizes[proposedSize] = size;
            return size;
        }

        [UsedImplicitly]
        [Localizable(true)]
        public string Description
        {
            get { return _descriptionLabel.Text; }
            set { _descriptionLabel.Text = value; }
        }

        [UsedImplicitly]
        [Localizable(true)]
        public string Caption
        {
            get { return _captionLabel.Text; }
            set { _captionLabel.Text = value; }
        }

        public LabelControl DescriptionLabel
        {
            get { return _descriptionLabel; }
        }

        public LabelControl CaptionLabel
        {
            get { return _captionLabel; }
        }

        [UsedImplicitly]
        [DefaultValue(true)]
        public bool IsDescriptionVisible
        {
            // DefaultValue(true) affects only designer serialization: false is written out, true
            // is omitted.
            get { return _descriptionLabel.Visible; }
            set { _descriptionLabel.Visible = value; }
        }

        [UsedImplicitly]
        [DefaultValue(true)]
        public bool IsCaptionVisible
        {
            get { return _captionLabel.Visible; }
            set { _captionLabel.Visible = value; }
        }
    }
}
