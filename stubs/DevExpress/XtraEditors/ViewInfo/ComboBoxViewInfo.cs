// Stand-in for DevExpress WinForms: layout of a combo box editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ComboBoxViewInfo : ButtonEditViewInfo
    {
        public ComboBoxViewInfo(RepositoryItem item) : base(item) { }
    }
}
