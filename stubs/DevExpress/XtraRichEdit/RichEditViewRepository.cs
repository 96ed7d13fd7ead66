// Stand-in for DevExpress WinForms: the views of a rich edit control.
namespace DevExpress.XtraRichEdit
{
    public class RichEditViewRepository
    {
        public RichEditViewRepository()
        {
            SimpleView = new SimpleView();
        }

        public SimpleView SimpleView { get; private set; }
    }
}
