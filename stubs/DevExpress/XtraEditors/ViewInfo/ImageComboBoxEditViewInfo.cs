// Stand-in for DevExpress WinForms: layout of an image combo box.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ImageComboBoxEditViewInfo : ButtonEditViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
    }
}
