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

        public TreeListData(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; private set; }

        /// <summary>The bound list (the list of an IListSource), or null.</summary>
        public IList DataList { get; private set; }

        public DataColumnInfoCollection Columns { get { return _columns; } }

        public int RecordCount { get { return DataList != null ? DataList.Count : 0; } }

        public DataColumnInfo GetDataColumnInfo(string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) ? null : _columns[fieldName];
        }

        public object GetDataRow(int recordIndex)
        {
            return DataList != null && recordIndex >= 0 && recordIndex < DataList.Count ? DataList[recordIndex] : null;
        }

        public object GetValue(int recordIndex, string fieldName)
        {
            var row = GetDataRow(recordIndex);
            var info = GetDataColumnInfo(fieldName);
            return row == null || info == null ? null : info.Descriptor.GetValue(row);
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
