// Stand-in for DevExpress WinForms: one field of the records a tree list is bound to.
using System.ComponentModel;

namespace DevExpress.XtraTreeList.Data
{
    public class DataColumnInfo
    {
        internal DataColumnInfo(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public PropertyDescriptor Descriptor { get; private set; }
        public PropertyDescriptor PropertyDescriptor { get { return Descriptor; } }
        internal string ColumnName { get { return Descriptor.Name; } }
    }
}
