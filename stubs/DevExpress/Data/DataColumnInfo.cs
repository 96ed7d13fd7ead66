// Stand-in for DevExpress WinForms: one field of the rows of a data source.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor)
        {
            PropertyDescriptor = descriptor;
        }

        public PropertyDescriptor PropertyDescriptor { get; private set; }

        public PropertyDescriptor Descriptor { get { return PropertyDescriptor; } }

        public string Name { get { return PropertyDescriptor.Name; } }

        public string Caption { get { return PropertyDescriptor.DisplayName; } }

        public Type Type { get { return PropertyDescriptor.PropertyType; } }

        public bool ReadOnly { get { return PropertyDescriptor.IsReadOnly; } }
    }
}
