// Stand-in for DevExpress WinForms: one field of the records a tree list is bound to.
using System.ComponentModel;

namespace DevExpress.XtraTreeList.Data
{
    public class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public PropertyDescriptor Descriptor { get; private set; }
        public PropertyDescriptor PropertyDescriptor { get { return Descriptor; } }
        public string ColumnName { get { return Descriptor.Name; } }
        public System.Type Type { get { return Descriptor.PropertyType; } }
    }
}
