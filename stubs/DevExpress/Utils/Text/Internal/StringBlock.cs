// Stand-in for DevExpress WinForms: one run of parsed markup: text, image or link.
using System.Drawing;

namespace DevExpress.Utils.Text.Internal
{
    public class StringBlock
    {
        public StringBlock()
        {
            MatchIndex = -1;
        }

        public StringBlockType Type { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public string ImageName { get; set; }
        public string Link { get; set; }
        /// <summary>Requested image size; empty means the image's own size.</summary>
        public Size Size { get; set; }
        internal int LineNumber { get; set; }
        public string MatchText { get; set; }
        public int MatchIndex { get; set; }
        public Color MatchFore { get; private set; }
        public Color MatchBack { get; private set; }

        /// <summary>True for a text block with nothing but white space.</summary>
        public bool IsEmpty
        {
            get { return Type != StringBlockType.Image && Type != StringBlockType.LineBreak && string.IsNullOrWhiteSpace(Text); }
        }

        public void SetMatchColorInfo(Color matchFore, Color matchBack)
        {
            MatchFore = matchFore;
            MatchBack = matchBack;
        }

        public override string ToString() { return Type + ": " + (Text ?? ImageName); }
    }
}
