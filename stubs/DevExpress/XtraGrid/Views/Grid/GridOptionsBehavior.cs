// Stand-in for DevExpress WinForms: editing and grouping behaviour of a grid view.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public GridOptionsBehavior()
        {
            Editable = true;
        }

        public DefaultBoolean AllowFixedGroups { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool Editable { get; set; }
        public bool KeepGroupExpandedOnSorting { get; set; }
        public bool ReadOnly { get; set; }
    }
}
