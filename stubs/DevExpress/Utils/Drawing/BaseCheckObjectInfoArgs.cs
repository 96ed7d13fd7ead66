// Stand-in for DevExpress WinForms: painter values of a check box and its caption.
using System.Drawing;
using DevExpress.Utils.Text;

namespace DevExpress.Utils.Drawing
{
    public class BaseCheckObjectInfoArgs : StyleObjectInfoArgs
    {
        public BaseCheckObjectInfoArgs() { }

        public BaseCheckObjectInfoArgs(AppearanceObject appearance) : base(null, Rectangle.Empty, appearance, ObjectState.Normal) { }

        public string Caption { get; set; }
        public Rectangle CaptionRect { get; set; }
        internal Rectangle GlyphRect { get; set; }
        public bool AllowHtmlString { get; set; }
        public StringInfo StringInfo { get; set; }
        public object HtmlContext { get; set; }
        public TextOptions DefaultTextOptions { get; set; }
    }
}
