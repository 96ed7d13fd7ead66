// Stand-in for DevExpress WinForms: the appearances of the parts of a grid view.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// This stub holds only eight parts, while the DevExpress class also has FocusedCell, EvenRow,
    /// OddRow, GroupRow, FooterPanel and more.
    /// </summary>
    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            Empty = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            HeaderPanel = new AppearanceObject();
            HideSelectionRow = new AppearanceObject();
            HorzLine = new AppearanceObject();
            Row = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            VertLine = new AppearanceObject();
        }

        public AppearanceObject Empty { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject HorzLine { get; private set; }
        public AppearanceObject Row { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject VertLine { get; private set; }
    }
}
