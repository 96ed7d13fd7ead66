// Stand-in for DevExpress WinForms: puts a property into a property grid category.
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    public class DXCategoryAttribute : CategoryAttribute
    {
        public DXCategoryAttribute(string category) : base(category) { }
    }
}
