// Stand-in for DevExpress WinForms: a scroll bar with its values.
namespace DevExpress.XtraEditors.ViewInfo
{
    public interface IScrollBar
    {
        ScrollBarViewInfo ViewInfo { get; }
    }
}
