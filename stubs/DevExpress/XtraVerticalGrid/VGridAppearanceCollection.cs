// Stand-in for DevExpress WinForms: the appearances of a vertical grid's elements.
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridAppearanceCollection
    {
        public VGridAppearanceCollection()
        {
            FocusedRow = new AppearanceObject();
            HideSelectionRow = new AppearanceObject();
            RowHeaderPanel = new AppearanceObject();
        }

        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject RowHeaderPanel { get; private set; }
    }
}
