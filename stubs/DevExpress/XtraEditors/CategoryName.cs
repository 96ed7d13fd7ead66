// Stand-in for DevExpress WinForms: names of the property grid categories.
namespace DevExpress.XtraEditors
{
    public static class CategoryName
    {
        public const string Appearance = "Appearance";
        public const string Behavior = "Behavior";
        public const string Properties = "Properties";
        public const string Data = "Data";
    }
}
