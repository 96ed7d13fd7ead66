/*
 * Extends a DevExpress button editor so that HTML-formatted text draws its inline images tinted
 * with a color. GlyphSkinnedButtonEditViewInfo makes the view info's protected StringInfo and HTML
 * context public so the painter can cache layout on it. GlyphSkinnedButtonEditPainter.DrawString
 * lays the text out with the stock StringPainter.Default, keeps the result on the view info, and
 * draws it with GlyphSkinnedStringPainter.Default. That painter draws text as usual but tints
 * images with the block's text color. GlyphSkinnedStringPainter2 differs only in tinting images
 * with the block's match foreground color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors
{
    /// <summary>
    /// View info whose StringInfo and GetHtmlContext are public, because
    /// GlyphSkinnedButtonEditPainter reads and replaces the cached layout from outside the class.
    /// The painter casts to this type, so an editor drawn by that painter must create this view
    /// info.
    /// </summary>
    public sealed class GlyphSkinnedButtonEditViewInfo : ButtonEditViewInfo
    {
        public GlyphSkinnedButtonEditViewInfo(RepositoryItem item) : base(item) { }

        public new StringInfo StringInfo
        {
            get { return base.StringInfo; }
            set { base.StringInfo = value; }
        }

        public object GetHtmlContext()
        {
            return base.GetHtmlContext();
        }
    }

    public class GlyphSkinnedStringPainter : StringPainter
    {
        /// <summary>
        /// Created on first access to Default and then reused by every caller.
        /// </summary>
        static StringPainter _defaultPainter;

        /// <summary>
        /// Hides the inherited Default, so code that names StringPainter.Default still gets the
        /// base painter.
        /// </summary>
        public new static StringPainter Default
        {
            get { return _defaultPainter ?? (_defaultPainter = new GlyphSkinnedStringPainter()); }
        }

        /// <summary>
        /// Text and link blocks with a highlight match draw in two colors, and all other text draws
        /// in one brush. Images are cropped to the block width and tinted with the block color. A
        /// missing image draws a 2-pixel gray frame in its place. Block types not listed in the
        /// switch draw nothing.
        /// </summary>
        protected override void DrawStringBlock(GraphicsCache cache, object context, StringFormat format, StringBlock sb, Rectangle rect, Color color)
        {
            switch (sb.Type)
            {
                case StringBlockType.Text:
                case StringBlockType.Link:
                    if (sb.MatchText != null && sb.MatchIndex > -1)
                    {
                        cache.Paint.DrawMultiColorString(cache, rect, sb.Text, sb.MatchText, new AppearanceObject() { Font = sb.Font, ForeColor = color }, format, sb.MatchFore, sb.MatchBack, false, sb.MatchIndex);
                        return;
                    }

                    cache.Paint.DrawString(cache, sb.Text, sb.Font, cache.GetSolidBrush(color), rect, format);
                    break;

                case StringBlockType.Image:
                    var image = GetImage(context, sb.ImageName);

                    if (image != null)
                    {
                        // An empty block size means the image is drawn at its own size.
                        var size = sb.Size.IsEmpty ? image.Size : sb.Size;
                        var clientPoint = Point.Empty;

                        // A block narrower than the image keeps the horizontal middle of the
                        // image. For a 20-pixel image in a 16-pixel rect, X becomes 2 and source
                        // columns 2 to 17 are drawn.
                        if (rect.Width < size.Width)
                        {
                            clientPoint.X = (size.Width - rect.Width) / 2;
                            size.Width = rect.Width;
                        }

                        var colored = ImageColorizer.GetColoredAttributes(color);
                        cache.Paint.DrawImage(cache.Graphics, image, rect, clientPoint.X, clientPoint.Y, size.Width, size.Height, GraphicsUnit.Pixel, colored);
                    }
                    else
                    {
                        cache.DrawRectangle(cache.GetPen(Color.Gray, 2), rect);
                    }
                    break;
            }
        }
    }

    public class GlyphSkinnedStringPainter2 : StringPainter
    {
        /// <summary>
        /// Separate from the field in GlyphSkinnedStringPainter, so each class keeps its own
        /// instance.
        /// </summary>
        static StringPainter _defaultPainter;

        public new static StringPainter Default
        {
            get { return _defaultPainter ?? (_defaultPainter = new GlyphSkinnedStringPainter2()); }
        }

        /// <summary>
        /// Same drawing as GlyphSkinnedStringPainter except for the image tint color.
        /// </summary>
        protected override void DrawStringBlock(GraphicsCache cache, object context, StringFormat format, StringBlock sb, Rectangle rect, Color color)
        {
            switch (sb.Type)
            {
                case StringBlockType.Text:
                case StringBlockType.Link:
                    if (sb.MatchText != null && sb.MatchIndex > -1)
                    {
                        cache.Paint.DrawMultiColorString(cache, rect, sb.Text, sb.MatchText, new AppearanceObject() { Font = sb.Font, ForeColor = color }, format, sb.MatchFore, sb.MatchBack, false, sb.MatchIndex);
                        return;
                    }

                    cache.Paint.DrawString(cache, sb.Text, sb.Font, cache.GetSolidBrush(color), rect, format);
                    break;

                case StringBlockType.Image:
                    var image = GetImage(context, sb.ImageName);

                    if (image != null)
                    {
                        var size = sb.Size.IsEmpty ? image.Size : sb.Size;
                        var clientPoint = Point.Empty;

                        if (rect.Width < size.Width)
                        {
                            clientPoint.X = (size.Width - rect.Width) / 2;
                            size.Width = rect.Width;
                        }

                        // Tints with the block's match foreground color rather than the color
                        // passed in.
                        var colored = ImageColorizer.GetColoredAttributes(sb.MatchFore);
                        cache.Paint.DrawImage(cache.Graphics, image, rect, clientPoint.X, clientPoint.Y, size.Width, size.Height, GraphicsUnit.Pixel, colored);
                    }
                    else
                    {
                        cache.DrawRectangle(cache.GetPen(Color.Gray, 2), rect);
                    }
                    break;
            }
        }
    }

    public class GlyphSkinnedButtonEditPainter : ButtonEditPainter
    {
        /// <summary>
        /// Chooses between three paths: text on glass, HTML text through the cached StringInfo, or
        /// plain appearance drawing.
        /// </summary>
        protected override void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            // An empty or negative area has nothing to draw and returns before any layout is done.
            if (bounds.Width < 1 || bounds.Height < 1)
                return;

            var editInfo = (GlyphSkinnedButtonEditViewInfo)info.ViewInfo;

            if (info.IsDrawOnGlass && NativeVista.IsVista)
            {
                ObjectPainter.DrawTextOnGlass(info.Graphics, appearance, text, bounds);
                return;
            }

            if (info.ViewInfo.AllowHtmlString)
            {
                // The layout is recalculated only when nothing is cached, the text changed or the
                // bounds size changed. A pure move keeps the cached layout and only shifts its
                // location.
                if (editInfo.StringInfo == null || editInfo.StringInfo.SourceString != text || editInfo.StringInfo.OriginalBounds.Size != bounds.Size)
                    editInfo.StringInfo = StringPainter.Default.Calculate(
                        new StringCalculateArgs(info.Graphics, appearance, info.ViewInfo.DefaultTextOptions, text, bounds, null, editInfo.GetHtmlContext()) { RoundTextHeight = true });
                else
                    StringPainter.Default.UpdateLocation(editInfo.StringInfo, bounds);

                if (ShouldUpdateStringInfoAppearanceColors)
                    editInfo.StringInfo.UpdateAppearanceColors(appearance);

                // Layout comes from StringPainter.Default, but drawing goes through the glyph
                // painter so images get tinted.
                GlyphSkinnedStringPainter.Default.DrawString(info.Cache, editInfo.StringInfo);
                return;
            }

            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }
}
