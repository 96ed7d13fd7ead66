// Stand-in for DevExpress WinForms: the fields of the rows of a data source.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data
{
    public class DataColumnInfoCollection : IEnumerable<DataColumnInfo>
    {
        private readonly List<DataColumnInfo> _columns = new List<DataColumnInfo>();

        public int Count { get { return _columns.Count; } }

        public DataColumnInfo this[int index] { get { return _columns[index]; } }

        /// <summary>The field with that name, or null.</summary>
        public DataColumnInfo this[string name]
        {
            get
            {
                if (name == null) return null;
                foreach (var column in _columns)
                    if (column.Name == name) return column;
                return null;
            }
        }

        internal void Fill(PropertyDescriptorCollection properties)
        {
            _columns.Clear();
            if (properties == null) return;
            foreach (PropertyDescriptor property in properties)
                _columns.Add(new DataColumnInfo(property));
        }

        public IEnumerator<DataColumnInfo> GetEnumerator() { return _columns.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
