// Stand-in for DevExpress WinForms: layout of a text editor: where its text box sits.
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TextEditViewInfo : BaseEditViewInfo
    {
        protected Rectangle fMaskBoxRect;

        public TextEditViewInfo(RepositoryItem item) : base(item) { }

        public new RepositoryItemTextEdit Item { get { return base.Item as RepositoryItemTextEdit; } }

        public Rectangle MaskBoxRect { get { return fMaskBoxRect; } }

        internal Rectangle ContextImageBounds { get; set; }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            var contextImage = Rectangle.Empty;
            fMaskBoxRect = CalcMaskBoxRect(ContentRect, ref contextImage);
            ContextImageBounds = contextImage;
        }

        /// <summary>The text box area: the content less a small text indent.</summary>
        protected virtual Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var r = content;
            r.Inflate(-2, 0);
            var h = PaintAppearance.Font.Height + 2;
            if (r.Height > h && !(this is MemoEditViewInfo)) r = new Rectangle(r.X, r.Y + (r.Height - h) / 2, r.Width, h);
            else if (this is MemoEditViewInfo) r.Inflate(0, -1);
            return r;
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);
            fMaskBoxRect.Offset(x, y);
        }
    }
}
