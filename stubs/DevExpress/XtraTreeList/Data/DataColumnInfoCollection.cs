// Stand-in for DevExpress WinForms: the fields of the records a tree list is bound to.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Data
{
    public class DataColumnInfoCollection : IEnumerable<DataColumnInfo>
    {
        private readonly List<DataColumnInfo> _list = new List<DataColumnInfo>();

        public int Count { get { return _list.Count; } }

        /// <summary>The field of that name, or null.</summary>
        public DataColumnInfo this[string name]
        {
            get { return _list.Find(c => c.ColumnName == name); }
        }

        internal void Add(DataColumnInfo info)
        {
            _list.Add(info);
        }

        internal void Clear()
        {
            _list.Clear();
        }

        public IEnumerator<DataColumnInfo> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
