// Stand-in for DevExpress WinForms: text alignment and wrapping of an appearance.
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>
    /// Only horizontal alignment and word wrap are kept in this stub, unlike DevExpress, whose
    /// TextOptions also has VAlignment, Trimming and HotkeyPrefix.
    /// </summary>
    public class TextOptions
    {
        private readonly AppearanceObject _owner;
        private HorzAlignment _hAlignment;
        private WordWrap _wordWrap;

        public TextOptions() { }

        public TextOptions(AppearanceObject owner) { _owner = owner; }

        internal static readonly TextOptions DefaultOptions = new TextOptions();

        public HorzAlignment HAlignment { get { return _hAlignment; } set { _hAlignment = value; Changed(); } }
        public WordWrap WordWrap { get { return _wordWrap; } set { _wordWrap = value; Changed(); } }

        private void Changed()
        {
            if (_owner == null) return;
            _owner.Options.UseTextOptions = true;
            _owner.RaiseChanged();
        }

        public void Assign(TextOptions source)
        {
            if (source == null) return;
            _hAlignment = source._hAlignment;
            _wordWrap = source._wordWrap;
        }

        public StringFormat GetStringFormat()
        {
            return GetStringFormat(DefaultOptions);
        }

        /// <summary>Settings left at Default are taken from <paramref name="defaultOptions"/>.</summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            defaultOptions = defaultOptions ?? DefaultOptions;
            var h = _hAlignment == HorzAlignment.Default ? defaultOptions._hAlignment : _hAlignment;
            var w = _wordWrap == WordWrap.Default ? defaultOptions._wordWrap : _wordWrap;
            var format = new StringFormat();
            format.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = w == WordWrap.Wrap ? StringAlignment.Near : StringAlignment.Center;
            if (w != WordWrap.Wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            return format;
        }
    }
}
