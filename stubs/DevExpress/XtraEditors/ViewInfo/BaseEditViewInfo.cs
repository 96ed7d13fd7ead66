// Stand-in for DevExpress WinForms: layout of an editor: border, content and error icon.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo : BaseStyleControlViewInfo, IHtmlImagesOwner
    {
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; private set; }

        /// <summary>The settings this view info was made for.</summary>
        public RepositoryItem Owner { get { return Item; } }

        public BaseEdit OwnerEdit { get { return OwnerControlCore as BaseEdit; } internal set { OwnerControlCore = value; } }

        public object EditValue { get; set; }
        public string DisplayText { get; set; }
        public bool IsPrinting { get; set; }
        public Rectangle ContentRect { get; protected set; }
        internal Rectangle BorderRect { get; set; }
        public Rectangle ErrorIconBounds { get; protected set; }
        internal bool ShowErrorIcon { get; set; }

        /// <summary>True when the painter draws the text (no inner text control shows it).</summary>
        internal bool DrawTextByPainter { get; set; }

        public bool Enabled { get { return OwnerControlCore == null || OwnerControlCore.Enabled; } }
        public bool AllowDrawFocusRect { get { return Item == null || Item.AllowFocused; } }
        public object HtmlImages { get { return Item == null ? null : Item.HtmlImages; } }

        public override bool AllowHtmlString { get { return Item != null && Item.AllowHtmlDraw == DefaultBoolean.True; } }

        public object GetHtmlContext() { return this; }

        /// <summary>
        /// The icon size is a fixed 16 by 16, unlike DevExpress, which takes it from the error icon
        /// image.
        /// </summary>
        public Size GetErrorIconSize() { return new Size(16, 16); }

        protected virtual int BorderWidth { get { return Item != null && Item.BorderStyle == BorderStyles.NoBorder ? 0 : 1; } }

        protected override AppearanceObject GetSourceAppearance()
        {
            return Item == null ? null : Item.Appearance;
        }

        public override void CalcViewInfo(Graphics g)
        {
            if (OwnerEdit != null)
            {
                EditValue = OwnerEdit.EditValue;
                DisplayText = OwnerEdit.Text;
            }
            base.CalcViewInfo(g);
        }

        protected override void CalcClientRect(Rectangle bounds)
        {
            BorderRect = bounds;
            var content = bounds;
            content.Inflate(-BorderWidth, -BorderWidth);
            if (ShowErrorIcon)
            {
                var size = GetErrorIconSize();
                ErrorIconBounds = new Rectangle(content.Right - size.Width, content.Y + (content.Height - size.Height) / 2, size.Width, size.Height);
                content.Width -= size.Width;
            }
            else ErrorIconBounds = Rectangle.Empty;
            CalcContentRect(content);
        }

        protected virtual void CalcContentRect(Rectangle bounds)
        {
            ContentRect = bounds;
        }

        protected virtual int CalcMinHeightCore(Graphics g)
        {
            // A fixed 4 pixels of padding stands in for the skin-based paddings that DevExpress
            // uses to size an editor.
            return PaintAppearance.Font.Height + 2 * BorderWidth + 4;
        }

        internal int CalcMinHeight(Graphics g) { return CalcMinHeightCore(g); }

        public virtual Size CalcBestFit(Graphics g)
        {
            var text = DisplayText ?? string.Empty;
            var size = Size.Ceiling(g.MeasureString(text.Length == 0 ? "W" : text, PaintAppearance.Font));
            return new Size(size.Width + 2 * BorderWidth + 6, CalcMinHeightCore(g));
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);
            var c = ContentRect;
            c.Offset(x, y);
            ContentRect = c;
        }
    }
}
