// Stand-in for DevExpress WinForms: selection options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection()
        {
            EnableAppearanceFocusedCell = true;
            EnableAppearanceFocusedRow = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
        /// <summary>Lets Ctrl+click select several nodes.</summary>
        public bool MultiSelect { get; set; }
    }
}
