// Stand-in for DevExpress WinForms: a character position in a rich edit document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentPosition
    {
        internal DocumentPosition(int position)
        {
            Position = position;
        }

        internal int Position { get; private set; }

        internal int ToInt()
        {
            return Position;
        }

        public override string ToString()
        {
            return Position.ToString();
        }
    }
}
