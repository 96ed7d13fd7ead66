// Stand-in for DevExpress WinForms: a run of characters in a rich edit document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentRange
    {
        internal DocumentRange(DocumentPosition start, DocumentPosition end)
        {
            Start = start;
            End = end;
        }

        public DocumentPosition Start { get; private set; }
        public DocumentPosition End { get; private set; }
        internal int Length { get { return End.ToInt() - Start.ToInt(); } }
    }
}
