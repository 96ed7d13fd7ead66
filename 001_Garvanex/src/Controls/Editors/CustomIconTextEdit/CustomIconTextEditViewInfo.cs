using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    /// <summary>
    /// Places the item's image beside the text box, 5 pixels apart from it, and narrows the text
    /// box by that much; without an image the layout is the plain text editor's.
    /// </summary>
    public class CustomIconTextEditViewInfo : TextEditViewInfo
    {
        private const int SeparatorWidth = 5;

        public CustomIconTextEditViewInfo(RepositoryItem item) : base(item) {}

        public Rectangle IconRect { get; private set; }

        public virtual new RepositoryItemCustomIconTextEdit Item
        {
            get { return base.Item as RepositoryItemCustomIconTextEdit; }
        }

        private Size IconSize
        {
            get { return Item.Image != null ? Item.Image.Size : Size.Empty; }
        }

        /// <summary>
        /// Edges are exclusive, so a point on the image's border does not count as inside.
        /// </summary>
        protected internal virtual bool GetIsIconPoint(Point p)
        {
            return Item.Image != null && (p.X > IconRect.Left) && (p.X < IconRect.Right) && (p.Y > IconRect.Top) && (p.Y < IconRect.Bottom);
        }

        public override Size CalcBestFit(Graphics g)
        {
            var res = base.CalcBestFit(g);
            if (Item.Image != null)
                res.Width += IconSize.Width + SeparatorWidth;
            return res;
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);

            var rect = IconRect;
            rect.Offset(x, y);
            IconRect = rect;
        }

        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var res = base.CalcMaskBoxRect(content, ref contextImageBounds);
            if (Item.Image == null)
                return res;

            // A 16-pixel image takes 21 pixels from the text box; on the left it also pushes the
            // text box right by 21.
            res.Width -= IconSize.Width + SeparatorWidth;
            if (Item.ImageHorizontalAlignment == ImageHorizontalAlignment.Left)
                res.Offset(IconSize.Width + SeparatorWidth, 0);
            return res;
        }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            // The image position depends on the mask box rectangle, so it is placed after the
            // base content calculation.
            CalcIconRect(ContentRect);
        }

        protected virtual void CalcIconRect(Rectangle content)
        {
            if (Item.Image == null)
            {
                IconRect = Rectangle.Empty;
                return;
            }

            var rect = new Rectangle(Point.Empty, IconSize);
            var top = content.Top + content.Height / 2 - rect.Height / 2;

            rect.Location = Item.ImageHorizontalAlignment == ImageHorizontalAlignment.Left
                ? new Point(fMaskBoxRect.Left - SeparatorWidth - rect.Width, top)
                : new Point(fMaskBoxRect.Right + SeparatorWidth, top);

            IconRect = rect;
        }

        protected override int CalcMinHeightCore(Graphics g)
        {
            var iconMinHeight = IconSize.Height;

            // With a focus rectangle, 6 extra pixels keep the image clear of it; the editor never
            // gets shorter than the base minimum.
            if (iconMinHeight > 0 && AllowDrawFocusRect)
                iconMinHeight += 6;

            var result = base.CalcMinHeightCore(g);
            return iconMinHeight > result ? iconMinHeight : result;
        }
    }
}
