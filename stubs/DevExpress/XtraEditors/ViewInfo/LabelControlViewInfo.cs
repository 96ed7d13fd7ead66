// Stand-in for DevExpress WinForms: layout of a label: text (plain or markup) and image.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class LabelControlViewInfo : BaseStyleControlViewInfo, IHtmlImagesOwner
    {
        private LabelControlObjectPainter labelPainter;

        public LabelControlViewInfo(BaseStyleControl owner) : base(owner) { }

        public LabelControl OwnerControl { get { return OwnerControlCore as LabelControl; } }

        public ActiveLookAndFeelStyle ActiveLookAndFeelStyle { get { return LookAndFeel.ActiveStyle; } }

        public override bool AllowHtmlString { get { return OwnerControl != null && OwnerControl.AllowHtmlString; } }

        public object HtmlImages { get { return OwnerControl == null ? null : OwnerControl.HtmlImages; } }

        protected StringInfo StringInfo { get; set; }

        internal StringInfo CurrentStringInfo { get { return StringInfo; } }

        public Rectangle TextRect { get; protected set; }
        internal Rectangle ImageRect { get; set; }

        internal LabelControlObjectPainter LabelPainter { get { EnsurePainters(); return labelPainter ?? (labelPainter = new LabelControlObjectPainter()); } }

        internal override void UpdatePaintersInternal() { UpdatePainters(); }

        /// <summary>Picks the label painter for the look-and-feel style.</summary>
        protected new virtual void UpdatePainters()
        {
            base.UpdatePainters();
            var lookAndFeel = LookAndFeel;
            switch (lookAndFeel.ActiveStyle)
            {
                case ActiveLookAndFeelStyle.Skin:
                    labelPainter = new LabelControlSkinObjectPainter(lookAndFeel);
                    break;
                case ActiveLookAndFeelStyle.WindowsXP:
                case ActiveLookAndFeelStyle.Office2003:
                    labelPainter = new LabelControlWindowsXPObjectPainter();
                    break;
                default:
                    labelPainter = new LabelControlObjectPainter();
                    break;
            }
        }

        /// <summary>Vertical auto size wraps the text: the label grows in height to show it whole.</summary>
        private void UpdateWordWrap()
        {
            var owner = OwnerControl;
            DefaultTextOptions.WordWrap = owner != null && owner.RealAutoSizeMode == LabelAutoSizeMode.Vertical ? WordWrap.Wrap : WordWrap.Default;
        }

        protected override void CalcClientRect(Rectangle bounds)
        {
            UpdateWordWrap();
            var owner = OwnerControl;
            var client = new Rectangle(bounds.X + (owner == null ? 0 : owner.Padding.Left), bounds.Y + (owner == null ? 0 : owner.Padding.Top),
                bounds.Width - (owner == null ? 0 : owner.Padding.Horizontal), bounds.Height - (owner == null ? 0 : owner.Padding.Vertical));
            var image = owner == null ? null : owner.Image ?? PaintAppearance.Image;
            var text = client;
            ImageRect = Rectangle.Empty;
            if (image != null && owner.ImageAlignToText != ImageAlignToText.None)
            {
                var s = image.Size;
                switch (owner.ImageAlignToText)
                {
                    // The image is centred vertically for the top and bottom variants too, and the
                    // same holds for the right-hand variants below. DevExpress aligns the image
                    // with the top or bottom of the text for those values.
                    case ImageAlignToText.LeftCenter: case ImageAlignToText.LeftTop: case ImageAlignToText.LeftBottom:
                        ImageRect = new Rectangle(client.X, client.Y + (client.Height - s.Height) / 2, s.Width, s.Height);
                        text = new Rectangle(client.X + s.Width + 4, client.Y, client.Width - s.Width - 4, client.Height);
                        break;
                    case ImageAlignToText.RightCenter: case ImageAlignToText.RightTop: case ImageAlignToText.RightBottom:
                        ImageRect = new Rectangle(client.Right - s.Width, client.Y + (client.Height - s.Height) / 2, s.Width, s.Height);
                        text = new Rectangle(client.X, client.Y, client.Width - s.Width - 4, client.Height);
                        break;
                    // TopLeft and TopRight are centred horizontally here just like TopCenter, and
                    // the bottom values in the default branch are centred as well. DevExpress
                    // places these images at the left or right edge.
                    case ImageAlignToText.TopCenter: case ImageAlignToText.TopLeft: case ImageAlignToText.TopRight:
                        ImageRect = new Rectangle(client.X + (client.Width - s.Width) / 2, client.Y, s.Width, s.Height);
                        text = new Rectangle(client.X, client.Y + s.Height + 2, client.Width, client.Height - s.Height - 2);
                        break;
                    default:
                        ImageRect = new Rectangle(client.X + (client.Width - s.Width) / 2, client.Bottom - s.Height, s.Width, s.Height);
                        text = new Rectangle(client.X, client.Y, client.Width, client.Height - s.Height - 2);
                        break;
                }
            }
            else if (image != null)
            {
                ImageRect = new Rectangle(client.X + (client.Width - image.Width) / 2, client.Y + (client.Height - image.Height) / 2, image.Width, image.Height);
            }
            TextRect = text;
            if (AllowHtmlString && owner != null)
            {
                var info = StringInfo;
                if (info == null || info.SourceString != owner.Text || info.OriginalBounds.Size != text.Size)
                    StringInfo = StringPainter.Default.Calculate(new StringCalculateArgs(null, PaintAppearance, DefaultTextOptions, owner.Text, text, null, this));
                else
                    StringPainter.Default.UpdateLocation(info, text);
            }
            else StringInfo = null;
        }

        /// <summary>The size the text and image need, wrapped at <paramref name="maxWidth"/> when it is positive.</summary>
        internal Size CalcContentSize(Graphics g, int maxWidth)
        {
            UpdateWordWrap();
            var owner = OwnerControl;
            var image = owner == null ? null : owner.Image ?? PaintAppearance.Image;
            var text = owner == null ? string.Empty : owner.Text ?? string.Empty;
            var imageSize = image == null ? Size.Empty : image.Size;
            var sideBySide = image != null && (owner.ImageAlignToText == ImageAlignToText.LeftCenter || owner.ImageAlignToText == ImageAlignToText.RightCenter
                || owner.ImageAlignToText == ImageAlignToText.LeftTop || owner.ImageAlignToText == ImageAlignToText.RightTop
                || owner.ImageAlignToText == ImageAlignToText.LeftBottom || owner.ImageAlignToText == ImageAlignToText.RightBottom);
            var textWidth = maxWidth > 0 ? maxWidth - (sideBySide ? imageSize.Width + 4 : 0) : 0;
            Size textSize;
            if (text.Length == 0) textSize = Size.Empty;
            else if (AllowHtmlString)
            {
                var info = StringPainter.Default.Calculate(new StringCalculateArgs(g, PaintAppearance, DefaultTextOptions, text, new Rectangle(0, 0, textWidth, 0), null, this));
                textSize = info.Bounds.Size;
            }
            else
            {
                var format = PaintAppearance.GetStringFormat(DefaultTextOptions);
                textSize = Size.Ceiling(g.MeasureString(text, PaintAppearance.Font, textWidth > 0 ? textWidth : int.MaxValue, format));
            }
            if (image == null || owner.ImageAlignToText == ImageAlignToText.None) return new Size(System.Math.Max(textSize.Width, imageSize.Width), System.Math.Max(textSize.Height, imageSize.Height));
            return sideBySide
                ? new Size(textSize.Width + imageSize.Width + (textSize.Width > 0 ? 4 : 0), System.Math.Max(textSize.Height, imageSize.Height))
                : new Size(System.Math.Max(textSize.Width, imageSize.Width), textSize.Height + imageSize.Height + (textSize.Height > 0 ? 2 : 0));
        }
    }
}
