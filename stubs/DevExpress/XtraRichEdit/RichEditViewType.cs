// Stand-in for DevExpress WinForms: the ways a rich edit control lays out its document.
namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { PrintLayout, Draft, Simple }
}
