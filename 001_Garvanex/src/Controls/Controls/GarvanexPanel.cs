namespace Garvanex.Controls.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using Infrastructure.Annotations;

    /// <summary>
    /// Extensions of <see cref="PanelControl"/>.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexPanel : PanelControl
    {
        private Point _contentImageOffset;
        private bool _bindMinimumSizeToParent;
        private Control _parent;
        private bool _overrideGetPreferredSize;

        /// <summary>
        /// Caches GetPreferredSize results, keyed by the proposed size, until the next Layout
        /// event.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        public GarvanexPanel()
        {
            this.Layout += GarvanexPanel_Layout;
        }

        private void GarvanexPanel_Layout(object sender, LayoutEventArgs e)
        {
            // Any layout pass drops the cache. A change that raises no Layout event keeps
            // returning the earlier cached size.
            _preferredSizes.Clear();
        }

        /// <summary>
        /// Gets or sets the content image offset, typically used to center icons
        /// </summary>
        /// <value>
        /// The content image offset.
        /// </value>
        [UsedImplicitly]
        [Category("Appearance")]
        public Point ContentImageOffset
        {
            get { return _contentImageOffset; }
            set
            {
                if (_contentImageOffset == value)
                    return;
                _contentImageOffset = value;
                // Triggers recalculation and repaint so that the painter picks up the new offset.
                OnChanged();
            }
        }

        protected override GroupObjectInfoArgs CreateViewInfoInstance()
        {
            return new GarvanexPanelGroupObjectInfoArgs();
        }

        /// <summary>
        /// Mirrors the base painter selection and swaps only the skin painter, which applies
        /// ContentImageOffset.
        /// </summary>
        protected override ObjectPainter CreatePainter()
        {
            // Ensure the same logic as <see cref="DevExpress.Utils.Drawing.BaseControlPainter.CreateClassicObjectPainter" />
            switch (LookAndFeel.ActiveStyle)
            {
                case ActiveLookAndFeelStyle.Office2003:
                    return new GroupObjectPainter(this);

                case ActiveLookAndFeelStyle.Skin:
                    return new GarvanexPanelSkinGroupObjectPainter(this, LookAndFeel.ActiveLookAndFeel);

                case ActiveLookAndFeelStyle.WindowsXP:
                    return new WindowsXPGroupObjectPainter(this);

                default:
                    return new FlatGroupObjectPainter(this);
            }
        }

        protected override void CheckInfoCore(GroupObjectInfoArgs info, bool performLayout)
        {
            ((GarvanexPanelGroupObjectInfoArgs) info).ContentImageOffset = _contentImageOffset;
            // The offset is copied into the view info before the base calculation, so the painter
            // reads the current value. The cast relies on CreateViewInfoInstance.
            base.CheckInfoCore(info, performLayout);
        }

        [UsedImplicitly]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool BindMinimumSizeToParent
        {
            get { return _bindMinimumSizeToParent; }
            set
            {
                if (_bindMinimumSizeToParent == value)
                    return;
                _bindMinimumSizeToParent = value;
                // Applies the parent size immediately when switched on. Switching off leaves the
                // last MinimumSize in place.
                ParentSizeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// <see cref="E:System.Windows.Forms.Control.ParentChanged" /> event.
        /// </summary>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        protected override void OnParentChanged(EventArgs e)
        {
            // Moves the subscription from the old parent to the new one, so a former parent no
            // longer resizes this panel.
            if (_parent != null)
                _parent.ClientSizeChanged -= ParentSizeChanged;
            _parent = Parent;
            if (_parent != null)
                _parent.ClientSizeChanged += ParentSizeChanged;
            // Applies the new parent's current size right away instead of waiting for its next
            // resize.
            ParentSizeChanged(this, EventArgs.Empty);
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Event handler for parent size change.
        /// Copies the size of the component into minimum size of the parent.
        /// Useful for components with dock property to whole form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ParentSizeChanged(object sender, EventArgs e)
        {
            // For example, a parent client area of 800x600 stops the panel from shrinking below
            // 800x600. With no parent or with the flag off, MinimumSize is left unchanged.
            if (_bindMinimumSizeToParent && _parent != null)
                MinimumSize = _parent.ClientSize;
        }

        /// <summary>
        /// Gets or sets a value indicating whether GetPreferredSize method will return the size of the single child control.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [override get preferred size]; otherwise, <c>false</c>.
        /// </value>
        [UsedImplicitly]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool OverrideGetPreferredSize
        {
            get { return _overrideGetPreferredSize; }
            set
            {
                if (_overrideGetPreferredSize == value)
                    return;
                _overrideGetPreferredSize = value;
                OnChanged();
            }
        }

        protected override Size GetPreferredSizeCore(Size proposedSize)
        {
            // Applies only with exactly one child docked Top. For example, a 200x30 child with
            // padding 5 on every side gives 210x40, and proposedSize is ignored.
            if (OverrideGetPreferredSize && Controls.Count == 1)
            {
                var child = Controls[0];
                if (child.Dock == DockStyle.Top)
                    return child.Size + Padding.Size;
            }

            return base.GetPreferredSizeCore(proposedSize);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size result;
            // Returns the cached result for a proposed size already seen since the last layout.
            if (_preferredSizes.TryGetValue(proposedSize, out result))
                return result;
            result = base.GetPreferredSize(proposedSize);
            _preferredSizes[proposedSize] = result;
            return result;
        }
    }
}
