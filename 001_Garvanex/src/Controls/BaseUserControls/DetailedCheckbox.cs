/*
 * Stacks a caption check box above a gray description label and passes text, check state, style,
 * enabled state and the inner editor's settings through to callers and the designer. Its own logic
 * is a per-layout memo of preferred sizes. GetPreferredSize stores each base result under the
 * proposed size it was asked for. Every Layout event on this control empties that store, so the
 * memo only answers repeated queries made between two layouts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Point = System.Drawing.Point;

namespace Garvanex.Controls.BaseUserControls
{
    public partial class DetailedCheckbox : XtraUserControl
    {
        /// <summary>
        /// Size is a value type compared by value, so two queries proposing (170, 0) share one
        /// entry.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        public DetailedCheckbox()
        {
            InitializeComponent();

            Layout += DetailedCheckbox_Layout;
        }

        private void DetailedCheckbox_Layout(object sender, LayoutEventArgs e)
        {
            // Ties every cached answer to one layout pass; without this, a description whose text
            // changed could keep reporting its old height.
            _preferredSizes.Clear();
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
            get { return _checkEdit.Text; }
            set { _checkEdit.Text = value; }
        }

        [UsedImplicitly]
        public bool Checked
        {
            get { return _checkEdit.Checked; }
            set { _checkEdit.Checked = value; }
        }

        [UsedImplicitly]
        public bool IsDescriptionVisible
        {
            get { return _descriptionLabel.Visible; }
            set { _descriptionLabel.Visible = value; }
        }

        [UsedImplicitly]
        public CheckStyles CheckStyle
        {
            get { return _checkEdit.Properties.CheckStyle; }
            set { _checkEdit.Properties.CheckStyle = value; }
        }

        public GarvanexCheckEdit CheckEdit
        {
            get { return _checkEdit; }
        }

        public LabelControl DescriptionLabel
        {
            get { return _descriptionLabel; }
        }

        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexRepositoryItemCheckEdit CheckEditProperties
        {
            // The property has no setter, so DesignerSerializationVisibility.Content makes the
            // designer write out the settings inside this object instead of the object itself.
            get { return _checkEdit.Properties; }
        }

        [DefaultValue(true)]
        public bool CheckEditEnabled
        {
            get { return _checkEdit.Enabled; }
            // DefaultValue(true) only decides when the designer skips writing the value; the
            // starting value comes from the inner check edit.
            set { _checkEdit.Enabled = value; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size;
            // Example: the first call with (170, 0) misses, measures through base and stores the
            // result; a second (170, 0) before the next layout returns the stored size without
            // measuring again.
            if (!_preferredSizes.TryGetValue(proposedSize, out size))
            {
                size = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = size;
            }

            return size;
        }

    }
}
