// Stand-in for DevExpress WinForms: the list a tree list is bound to and the fields of its records.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Data
{
    public class TreeListData
    {
        private readonly DataColumnInfoCollection _columns = new DataColumnInfoCollection();

        internal TreeListData(TreeList treeList)
        {
            TreeList = treeList;
        }

        internal TreeList TreeList { get; private set; }

        /// <summary>The bound list (the list of an IListSource), or null.</summary>
        internal IList DataList { get; private set; }

        internal DataColumnInfoCollection Columns { get { return _columns; } }

        public DataColumnInfo GetDataColumnInfo(string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) ? null : _columns[fieldName];
        }

        internal object GetDataRow(int recordIndex)
        {
            return DataList != null && recordIndex >= 0 && recordIndex < DataList.Count ? DataList[recordIndex] : null;
        }

        internal void SetDataSource(object dataSource)
        {
            _columns.Clear();
            var listSource = dataSource as IListSource;
            DataList = listSource != null ? listSource.GetList() : dataSource as IList;
            if (DataList == null) return;
            foreach (PropertyDescriptor descriptor in ListBindingHelper.GetListItemProperties(DataList))
                _columns.Add(new DataColumnInfo(descriptor));
        }
    }
}
