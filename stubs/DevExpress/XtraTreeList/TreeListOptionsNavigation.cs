// Stand-in for DevExpress WinForms: keyboard navigation options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; }
        public bool UseTabKey { get; set; }
    }
}
