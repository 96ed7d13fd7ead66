// Stand-in for DevExpress WinForms: input of the markup layout.
using System.Drawing;

namespace DevExpress.Utils.Text
{
    public class StringCalculateArgs
    {
        public StringCalculateArgs(Graphics graphics, AppearanceObject appearance, TextOptions defaultOptions, string text, Rectangle bounds, object painter, object context)
        {
            Graphics = graphics;
            Appearance = appearance;
            DefaultOptions = defaultOptions;
            Text = text;
            Bounds = bounds;
            Painter = painter;
            Context = context;
        }

        public Graphics Graphics { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        internal TextOptions DefaultOptions { get; private set; }
        public string Text { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Painter { get; private set; }
        internal object Context { get; private set; }
        public bool AllowBaselineAlignment { get; set; }
        public bool RoundTextHeight { get; set; }
    }
}
