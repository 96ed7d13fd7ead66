// Stand-in for DevExpress WinForms: designer marker.
using System;

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SmartTagSearchNestedPropertiesAttribute : Attribute { }
}
