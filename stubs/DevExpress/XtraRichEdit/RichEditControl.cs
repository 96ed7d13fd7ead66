// Stand-in for DevExpress WinForms: shows and selects text through a RichTextBox.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public class RichEditControl : Control
    {
        private readonly RichTextBox _box;

        public RichEditControl()
        {
            _box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, DetectUrls = false };
            _box.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(_box);
            Document = new Document(_box);
            Views = new RichEditViewRepository();
            Views.SimpleView.Changed += (s, e) => ApplyView();
        }

        public Document Document { get; private set; }
        public RichEditViewRepository Views { get; private set; }

        public RichEditViewType ActiveViewType { get; set; }

        public override string Text
        {
            get { return _box.Text; }
            set { _box.Text = value ?? string.Empty; }
        }

        /// <summary>The control's client area.</summary>
        public Rectangle ClientBounds { get { return ClientRectangle; } }

        /// <summary>The area the document text is shown in, inside the view's padding.</summary>
        public Rectangle ViewBounds { get { return _box.Bounds; } }

        /// <summary>The box of the character at the position, relative to the view; empty for a position outside the text.</summary>
        public Rectangle GetLayoutPhysicalBoundsFromPosition(DocumentPosition position)
        {
            if (position == null || position.ToInt() < 0 || position.ToInt() > _box.TextLength) return Rectangle.Empty;
            var point = _box.GetPositionFromCharIndex(position.ToInt());
            return new Rectangle(point, new Size(1, _box.Font.Height));
        }

        /// <summary>The box of the character at the position, relative to the start of the document (unscrolled).</summary>
        public Rectangle GetLayoutLogicalBoundsFromPosition(DocumentPosition position)
        {
            var bounds = GetLayoutPhysicalBoundsFromPosition(position);
            if (bounds == Rectangle.Empty) return bounds;
            var origin = _box.GetPositionFromCharIndex(0);
            bounds.Offset(-origin.X, -origin.Y);
            return bounds;
        }

        private void ApplyView()
        {
            var view = Views.SimpleView;
            if (!view.BackColor.IsEmpty)
            {
                BackColor = view.BackColor;
                _box.BackColor = view.BackColor;
            }
            Padding = view.Padding;
        }
    }
}
