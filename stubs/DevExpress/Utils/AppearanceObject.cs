// Stand-in for DevExpress WinForms: colours, font, images and text options of a visual element.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;
        private Font _deltaFont;
        private int _fontSizeDelta;
        private FontStyle _fontStyleDelta;
        private Image _image;
        private AppearanceObject _parent;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        public AppearanceObject(AppearanceObject parent) : this()
        {
            _parent = parent;
        }

        public event EventHandler Changed;
        public event EventHandler PaintChanged;

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        public Color BackColor
        {
            get { return _backColor.IsEmpty && _parent != null ? _parent.BackColor : _backColor; }
            set { _backColor = value; Options.UseBackColor = !value.IsEmpty; RaisePaintChanged(); }
        }

        public Color ForeColor
        {
            get { return _foreColor.IsEmpty && _parent != null ? _parent.ForeColor : _foreColor; }
            set { _foreColor = value; Options.UseForeColor = !value.IsEmpty; RaisePaintChanged(); }
        }

        /// <summary>The font with FontSizeDelta and FontStyleDelta applied.</summary>
        public Font Font
        {
            get
            {
                var font = _font ?? (_parent != null ? _parent.Font : Control.DefaultFont);
                if (_fontSizeDelta == 0 && _fontStyleDelta == FontStyle.Regular) return font;
                if (_deltaFont == null)
                    _deltaFont = new Font(font.FontFamily, Math.Max(1f, font.Size + _fontSizeDelta), font.Style | _fontStyleDelta, font.Unit);
                return _deltaFont;
            }
            set { _font = value; _deltaFont = null; Options.UseFont = value != null; RaiseChanged(); }
        }

        public int FontSizeDelta { get { return _fontSizeDelta; } set { _fontSizeDelta = value; _deltaFont = null; RaiseChanged(); } }
        public FontStyle FontStyleDelta { get { return _fontStyleDelta; } set { _fontStyleDelta = value; _deltaFont = null; RaiseChanged(); } }

        public Image Image { get { return _image; } set { _image = value; RaiseChanged(); } }
        public ContentAlignment ImageAlign { get; set; }
        public Image DisabledImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }

        /// <summary>Where unset colours and font are taken from (a style controller's appearance).</summary>
        internal AppearanceObject ParentAppearance { get { return _parent; } set { _parent = value; _deltaFont = null; } }

        internal Font ExplicitFont { get { return _font ?? (_parent != null ? _parent.ExplicitFont : null); } }

        /// <summary>Copies the effective values (own or inherited from the parent).</summary>
        internal void AssignEffective(AppearanceObject source)
        {
            if (source == null) return;
            // A colour whose Use option is off gives way to the parent's (or the control's).
            _backColor = source.Options.UseBackColor ? source.BackColor : source._parent != null ? source._parent.BackColor : Color.Empty;
            _foreColor = source.Options.UseForeColor ? source.ForeColor : source._parent != null ? source._parent.ForeColor : Color.Empty;
            _font = source.ExplicitFont;
            _deltaFont = null;
            _fontSizeDelta = source._fontSizeDelta;
            _fontStyleDelta = source._fontStyleDelta;
            _image = source._image;
            ImageAlign = source.ImageAlign;
            DisabledImage = source.DisabledImage;
            HoverImage = source.HoverImage;
            PressedImage = source.PressedImage;
            Options.Assign(source.Options);
            Options.UseFont = _font != null;
            TextOptions.Assign(source.TextOptions);
        }

        internal void RaiseChanged()
        {
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        internal void RaisePaintChanged()
        {
            var handler = PaintChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            _backColor = source._backColor;
            _foreColor = source._foreColor;
            _font = source._font;
            _deltaFont = null;
            _fontSizeDelta = source._fontSizeDelta;
            _fontStyleDelta = source._fontStyleDelta;
            _image = source._image;
            ImageAlign = source.ImageAlign;
            DisabledImage = source.DisabledImage;
            HoverImage = source.HoverImage;
            PressedImage = source.PressedImage;
            Options.Assign(source.Options);
            TextOptions.Assign(source.TextOptions);
            AssignExtra(source);
            RaiseChanged();
        }

        partial void AssignExtra(AppearanceObject source);

        public TextOptions GetTextOptions() { return TextOptions; }

        public StringFormat GetStringFormat() { return TextOptions.GetStringFormat(); }

        public StringFormat GetStringFormat(TextOptions defaultOptions) { return TextOptions.GetStringFormat(defaultOptions); }

        public Brush GetForeBrush(GraphicsCache cache)
        {
            return cache.GetSolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, Font, foreBrush, bounds, format);
        }

        internal void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            if (!BackColor.IsEmpty) cache.Graphics.FillRectangle(cache.GetSolidBrush(BackColor), bounds);
        }

    }
}
