// Stand-in for DevExpress WinForms: designer marker.
using System;

namespace DevExpress.XtraEditors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SmartTagSearchNestedPropertiesAttribute : Attribute { }
}
