// Stand-in for DevExpress WinForms: the columns of a tree list.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        public TreeListColumnCollection(TreeList treeList)
        {
            TreeList = treeList;
        }

        internal TreeList TreeList { get; private set; }

        internal TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }

        /// <summary>The column bound to the field, or null.</summary>
        internal TreeListColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        /// <summary>Creates a column of the collection's kind and adds it.</summary>
        internal TreeListColumn Add()
        {
            var column = CreateColumn();
            List.Add(column);
            return column;
        }

        internal void Add(TreeListColumn column)
        {
            List.Add(column);
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (var column in columns)
                List.Add(column);
        }

        internal TreeListColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            List.Add(column);
            column.Visible = true;
            return column;
        }

        internal int IndexOf(TreeListColumn column)
        {
            return List.IndexOf(column);
        }

        internal void Remove(TreeListColumn column)
        {
            List.Remove(column);
        }

        protected virtual TreeListColumn CreateColumn()
        {
            return new TreeListColumn();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((TreeListColumn)value).TreeList = TreeList;
            if (TreeList != null) TreeList.LayoutChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((TreeListColumn)value).TreeList = null;
            if (TreeList != null) TreeList.LayoutChanged();
        }

        protected override void OnClearComplete()
        {
            if (TreeList != null) TreeList.LayoutChanged();
        }

        public new IEnumerator<TreeListColumn> GetEnumerator()
        {
            return InnerList.Cast<TreeListColumn>().GetEnumerator();
        }
    }
}
