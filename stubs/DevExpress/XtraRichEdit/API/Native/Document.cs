// Stand-in for DevExpress WinForms: the text of a rich edit control and its selection.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document
    {
        private readonly RichTextBox _box;

        internal Document(RichTextBox box)
        {
            _box = box;
        }

        internal string Text
        {
            get { return _box.Text; }
            set { _box.Text = value ?? string.Empty; }
        }

        /// <summary>The selected characters; an empty range at the caret when nothing is selected.</summary>
        public DocumentRange Selection
        {
            get { return CreateRange(_box.SelectionStart, _box.SelectionLength); }
            set
            {
                if (value == null) return;
                _box.Select(value.Start.ToInt(), value.Length);
            }
        }

        internal DocumentRange Range { get { return CreateRange(0, _box.TextLength); } }

        internal DocumentRange CreateRange(int start, int length)
        {
            return new DocumentRange(new DocumentPosition(start), new DocumentPosition(start + length));
        }

        /// <summary>The characters of the range, cut to the document.</summary>
        public string GetText(DocumentRange range)
        {
            if (range == null) return string.Empty;
            var text = _box.Text;
            var start = Math.Max(0, Math.Min(range.Start.ToInt(), text.Length));
            var end = Math.Max(start, Math.Min(range.End.ToInt(), text.Length));
            return text.Substring(start, end - start);
        }
    }
}
