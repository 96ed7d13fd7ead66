using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    public class GarvanexTreeListColumnCollection : TreeListColumnCollection
    {
        public GarvanexTreeListColumnCollection(TreeList owner)
          : base(owner)
        {
        }

        /// <summary>
        /// Every column this collection creates is a GarvanexTreeListColumn, so it follows the
        /// upper-case caption rule.
        /// </summary>
        protected override TreeListColumn CreateColumn()
        {
            return new GarvanexTreeListColumn();
        }
    }
}
