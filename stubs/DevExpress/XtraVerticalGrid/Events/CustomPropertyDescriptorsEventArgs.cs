// Stand-in for DevExpress WinForms: lets the handler change the properties a property grid shows.
using System;
using System.ComponentModel;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CustomPropertyDescriptorsEventArgs : EventArgs
    {
        internal CustomPropertyDescriptorsEventArgs(object source, PropertyDescriptorCollection properties)
        {
            Source = source;
            Properties = properties;
        }

        internal object Source { get; private set; }
        public PropertyDescriptorCollection Properties { get; set; }
    }
}
