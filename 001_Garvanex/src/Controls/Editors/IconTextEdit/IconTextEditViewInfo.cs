/*
 * Lays out a text editor with a row of icons on each side of its text box. Best fit widens the
 * editor by the icon space, and the text box is shrunk by it and shifted right past the left
 * icons. The icons are then placed around that box, centered vertically. Offset moves the icon
 * rectangles along with the rest of the layout.
 */
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconTextEditViewInfo : TextEditViewInfo
    {
        /// <summary>
        /// Pixel gap that each icon reserves next to its neighbor or the text box.
        /// </summary>
        private const int SeparatorWidth = 5;

        public IconTextEditViewInfo(RepositoryItem item) : base(item) {}

        public IconItemCollection IconItems
        {
            get { return Item.IconItems; }
        }

        public virtual new RepositoryItemIconTextEdit Item
        {
            get { return base.Item as RepositoryItemIconTextEdit; }
        }

        /// <summary>
        /// Uses strict comparisons, so the icon's border pixels do not count. For Left 10 and width
        /// 16, X from 11 to 25 hits.
        /// </summary>
        protected internal virtual bool GetIsIconPoint(int index, Point p)
        {
            var iconRect = IconItems[index].IconRect;
            return (p.X > iconRect.Left) && (p.X < iconRect.Right) && (p.Y > iconRect.Top) && (p.Y < iconRect.Bottom);
        }

        /// <summary>
        /// Each icon adds its width plus the gap. Two 16-pixel icons add 42 pixels.
        /// </summary>
        public override Size CalcBestFit(Graphics g)
        {
            var res = base.CalcBestFit(g);
            res.Width += (IconItems.IconSize.Width + SeparatorWidth) * IconItems.Count;
            return res;
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);

            foreach (var item in IconItems)
            {
                var rect = item.IconRect;
                rect.Offset(x, y);
                item.IconRect = rect;
            }
        }

        /// <summary>
        /// The text box gives up space for every icon and moves right by the left icons' share.
        /// With 200 pixels, one left icon and two right icons of width 16, the width becomes 137
        /// and the box shifts 21 pixels.
        /// </summary>
        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var res = base.CalcMaskBoxRect(content, ref contextImageBounds);
            res.Width -= (IconItems.IconSize.Width + SeparatorWidth) * IconItems.Count;
            res.Offset((IconItems.IconSize.Width + SeparatorWidth) * IconItems.Count(x => x.ImageHorizontalAlignment == ImageHorizontalAlignment.Left), 0);
            return res;
        }

        /// <summary>
        /// CalcIconRects reads fMaskBoxRect, so it must run after base.CalcContentRect.
        /// </summary>
        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            CalcIconRects(ContentRect);
        }

        /// <summary>
        /// Left icons are placed outward from the text box in collection order, so the first left
        /// icon ends up farthest out. With two left icons, the first starts 42 pixels left of the
        /// box and the second 21. Right icons start 5 pixels past the box and step 21 pixels each.
        /// For content Top 2 and Height 20, a 16-pixel icon gets a Y of 4.
        /// </summary>
        protected virtual void CalcIconRects(Rectangle content)
        {
            var leftCount = IconItems.Count(x => x.ImageHorizontalAlignment == ImageHorizontalAlignment.Left);

            var rightIndex = 0; ;

            foreach (var item in IconItems)
            {
                var rect = fMaskBoxRect;
                rect.Size = IconItems.IconSize;

                if (item.ImageHorizontalAlignment == ImageHorizontalAlignment.Left)
                {
                    int offset = (rect.Width + SeparatorWidth) * leftCount;
                    rect.Location = new Point(fMaskBoxRect.Left - offset, content.Top + content.Height / 2 - rect.Height / 2);
                    leftCount--;
                }
                else
                {
                    int offset = SeparatorWidth + (rect.Width + SeparatorWidth) * rightIndex;
                    rect.Location = new Point(fMaskBoxRect.Right + offset, content.Top + content.Height / 2 - rect.Height / 2);
                    rightIndex++;
                }

                item.IconRect = rect;
            }
        }

        /// <summary>
        /// When icons exist, the minimum height is the icon height, plus 6 if a focus rectangle is
        /// drawn. The result is the larger of that and the base value, for example 22 for 16-pixel
        /// icons.
        /// </summary>
        protected override int CalcMinHeightCore(Graphics g)
        {
            int iconsMinHeight = 0;

            if (IconItems.Count > 0)
            {
                iconsMinHeight = IconItems.IconSize.Height;
                if (AllowDrawFocusRect)
                {
                    iconsMinHeight += 6;
                }
            }

            int result = base.CalcMinHeightCore(g);
            return iconsMinHeight > result ? iconsMinHeight : result;
        }
    }
}
