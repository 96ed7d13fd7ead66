// Stand-in for DevExpress WinForms: the scroll state of a memo editor's text box.
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.ScrollHelpers
{
    public class MemoEditScrollHelper
    {
        private readonly TextBox _box;

        public MemoEditScrollHelper(TextBox box)
        {
            _box = box;
            VScroll = new TextBoxScrollBar(box);
        }

        public IScrollBar VScroll { get; private set; }

        /// <summary>The vertical scroll values of a text box, in lines.</summary>
        private sealed class TextBoxScrollBar : IScrollBar
        {
            private readonly TextBox _box;

            public TextBoxScrollBar(TextBox box) { _box = box; }

            public ScrollBarViewInfo ViewInfo
            {
                get
                {
                    var lineHeight = System.Math.Max(1, _box.Font.Height);
                    var lines = System.Math.Max(1, _box.GetLineFromCharIndex(_box.TextLength) + 1);
                    var visible = System.Math.Max(1, _box.ClientSize.Height / lineHeight);
                    var first = _box.IsHandleCreated ? _box.GetLineFromCharIndex(_box.GetCharIndexFromPosition(new System.Drawing.Point(1, 1))) : 0;
                    var max = lines > visible ? lines - 1 : 0;
                    return new ScrollBarViewInfo { Minimum = 0, Maximum = max, VisibleValue = first, VisibleMaximum = System.Math.Max(0, lines - visible) };
                }
            }
        }
    }
}
