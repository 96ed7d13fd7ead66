// Stand-in for DevExpress WinForms: base of the vertical grids: rows of a caption and a value, drawn through WinForms.
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridControlBase : Control
    {
        private VGridOptionsView _optionsView;

        public VGridControlBase()
        {
            Appearance = new VGridAppearanceCollection();
        }

        public VGridAppearanceCollection Appearance { get; private set; }

        public VGridOptionsView OptionsView
        {
            get { return _optionsView ?? (_optionsView = CreateOptionsView()); }
        }

        protected virtual VGridOptionsView CreateOptionsView()
        {
            return new VGridOptionsView();
        }

        /// <summary>Called when a row is shown or hidden.</summary>
        internal virtual void RowsChanged()
        {
            Invalidate();
        }
    }
}
