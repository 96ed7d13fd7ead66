// Stand-in for DevExpress WinForms: one of the two panels of a split container.
namespace DevExpress.XtraEditors
{
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
    }
}
