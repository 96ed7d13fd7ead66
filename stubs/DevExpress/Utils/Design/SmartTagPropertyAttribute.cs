// Stand-in for DevExpress WinForms: designer smart tag marker.
using System;

namespace DevExpress.Utils.Design
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SmartTagPropertyAttribute : Attribute
    {
        public SmartTagPropertyAttribute(string name, string category, SmartTagActionType finalAction)
        {
            Name = name;
            Category = category;
            FinalAction = finalAction;
        }

        public string Name { get; private set; }
        public string Category { get; private set; }
        internal SmartTagActionType FinalAction { get; private set; }
    }
}
