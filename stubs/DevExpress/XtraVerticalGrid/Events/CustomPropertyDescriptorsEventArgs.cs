// Stand-in for DevExpress WinForms: lets the handler change the properties a property grid shows.
using System;
using System.ComponentModel;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        public CustomPropertyDescriptorsEventArgs(object source, PropertyDescriptorCollection properties)
        {
            Source = source;
            Properties = properties;
        }

        public object Source { get; private set; }
        public PropertyDescriptorCollection Properties { get; set; }
    }
}
