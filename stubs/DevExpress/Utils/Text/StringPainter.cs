// Stand-in for DevExpress WinForms: lays out and draws markup strings through GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text.Internal;

namespace DevExpress.Utils.Text
{
    public class StringPainter
    {
        private static readonly StringPainter DefaultPainter = new StringPainter();

        public static StringPainter Default { get { return DefaultPainter; } }

        public StringBlockList Parse(AppearanceObject appearance, string text)
        {
            return StringParser.Parse(appearance.Font, appearance.ForeColor, Color.Empty, new HyperlinkSettings(), text, true);
        }

        /// <summary>Places the blocks left to right, wrapping at the bounds' width when the options wrap.</summary>
        public virtual StringInfo Calculate(StringCalculateArgs e)
        {
            var info = new StringInfo
            {
                SourceString = e.Text,
                OriginalBounds = e.Bounds,
                Context = e.Context,
                ForeColor = e.Appearance.ForeColor,
            };
            var options = e.Appearance.TextOptions;
            var defaults = e.DefaultOptions ?? TextOptions.DefaultOptions;
            var wrap = (options.WordWrap == WordWrap.Default ? defaults.WordWrap : options.WordWrap) == WordWrap.Wrap;
            var hAlign = options.HAlignment == HorzAlignment.Default ? defaults.HAlignment : options.HAlignment;
            info.Blocks = Parse(e.Appearance, e.Text);
            info.Format = e.Appearance.GetStringFormat(defaults);
            var g = e.Graphics;
            var ownGraphics = g == null;
            if (ownGraphics) g = Graphics.FromHwnd(IntPtr.Zero);
            try
            {
                var sizes = new List<Size>();
                foreach (var block in info.Blocks) sizes.Add(MeasureBlock(g, block, e.Context));
                var maxWidth = e.Bounds.Width > 0 ? e.Bounds.Width : int.MaxValue;
                var lines = new List<List<int>> { new List<int>() };
                var x = 0;
                for (var i = 0; i < info.Blocks.Count; i++)
                {
                    var block = info.Blocks[i];
                    if (block.Type == StringBlockType.LineBreak)
                    {
                        lines[lines.Count - 1].Add(i);
                        lines.Add(new List<int>());
                        x = 0;
                        continue;
                    }
                    if (wrap && x > 0 && x + sizes[i].Width > maxWidth && !block.IsEmpty)
                    {
                        lines.Add(new List<int>());
                        x = 0;
                    }
                    lines[lines.Count - 1].Add(i);
                    x += sizes[i].Width;
                }
                var bounds = new Rectangle[info.Blocks.Count];
                var y = 0;
                var totalWidth = 0;
                var lineHeights = new List<int>();
                foreach (var line in lines)
                {
                    var lineHeight = line.Count == 0 ? e.Appearance.Font.Height : 0;
                    var lineWidth = 0;
                    foreach (var i in line) { lineHeight = Math.Max(lineHeight, sizes[i].Height); lineWidth += sizes[i].Width; }
                    var lx = hAlign == HorzAlignment.Center ? (e.Bounds.Width - lineWidth) / 2 : hAlign == HorzAlignment.Far ? e.Bounds.Width - lineWidth : 0;
                    lx = Math.Max(0, lx);
                    foreach (var i in line)
                    {
                        // Blocks are centred in the line when AllowBaselineAlignment is set and
                        // bottom-aligned otherwise, unlike DevExpress, which aligns text baselines
                        // with that flag.
                        var top = e.AllowBaselineAlignment || info.Blocks[i].Type == StringBlockType.Image ? y + (lineHeight - sizes[i].Height) / 2 : y + lineHeight - sizes[i].Height;
                        bounds[i] = new Rectangle(e.Bounds.X + lx, e.Bounds.Y + top, sizes[i].Width, sizes[i].Height);
                        lx += sizes[i].Width;
                    }
                    totalWidth = Math.Max(totalWidth, lineWidth);
                    lineHeights.Add(lineHeight);
                    y += lineHeight;
                }
                var dy = wrap ? 0 : Math.Max(0, (e.Bounds.Height - y) / 2);
                for (var i = 0; i < bounds.Length; i++)
                {
                    bounds[i].Offset(0, dy);
                    info.BlocksBounds.Add(bounds[i]);
                }
                info.Bounds = new Rectangle(e.Bounds.X, e.Bounds.Y + dy, totalWidth, y);
            }
            finally
            {
                if (ownGraphics) g.Dispose();
            }
            return info;
        }

        private Size MeasureBlock(Graphics g, StringBlock block, object context)
        {
            switch (block.Type)
            {
                case StringBlockType.Image:
                    if (!block.Size.IsEmpty) return block.Size;
                    var image = GetImage(context, block.ImageName);
                    return image != null ? image.Size : new Size(16, 16);
                case StringBlockType.LineBreak:
                    return new Size(0, block.Font.Height);
                default:
                    var size = TextRenderer.MeasureText(g, block.Text, block.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                    return new Size(size.Width, Math.Max(size.Height, block.Font.Height));
            }
        }

        /// <summary>Moves the laid-out blocks to the new bounds' location.</summary>
        public void UpdateLocation(StringInfo info, Rectangle bounds)
        {
            if (info == null) return;
            var dx = bounds.X - info.OriginalBounds.X;
            var dy = bounds.Y - info.OriginalBounds.Y;
            if (dx == 0 && dy == 0) return;
            for (var i = 0; i < info.BlocksBounds.Count; i++)
            {
                var r = info.BlocksBounds[i];
                r.Offset(dx, dy);
                info.BlocksBounds[i] = r;
            }
            var b = info.Bounds;
            b.Offset(dx, dy);
            info.Bounds = b;
            info.OriginalBounds = new Rectangle(bounds.Location, info.OriginalBounds.Size);
        }

        public void DrawString(GraphicsCache cache, StringInfo info)
        {
            if (info == null) return;
            var format = info.Format ?? new StringFormat();
            using (var single = new StringFormat(format) { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near, FormatFlags = format.FormatFlags | StringFormatFlags.NoWrap })
            {
                for (var i = 0; i < info.Blocks.Count && i < info.BlocksBounds.Count; i++)
                {
                    var block = info.Blocks[i];
                    if (block.Type == StringBlockType.LineBreak) continue;
                    var color = !block.MatchFore.IsEmpty && block.Type != StringBlockType.Image ? block.MatchFore
                        : !block.ForeColor.IsEmpty ? block.ForeColor
                        : !info.ForeColor.IsEmpty ? info.ForeColor : SystemColors.ControlText;
                    if (!block.BackColor.IsEmpty) cache.FillRectangle(block.BackColor, info.BlocksBounds[i]);
                    DrawStringBlock(cache, info.Context, single, block, info.BlocksBounds[i], color);
                }
            }
        }

        protected virtual void DrawStringBlock(GraphicsCache cache, object context, StringFormat format, StringBlock sb, Rectangle rect, Color color)
        {
            if (sb.Type == StringBlockType.Image)
            {
                var image = GetImage(context, sb.ImageName);
                if (image != null) cache.Graphics.DrawImage(image, rect);
                return;
            }
            TextRenderer.DrawText(cache.Graphics, sb.Text, sb.Font, rect, color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }

        /// <summary>Finds a named (or numbered) image in the context's HtmlImages (an ImageCollection or ImageList).</summary>
        protected Image GetImage(object context, object imageName)
        {
            var name = imageName as string ?? (imageName == null ? null : imageName.ToString());
            if (string.IsNullOrEmpty(name)) return null;
            var owner = context as IHtmlImagesOwner;
            var images = owner != null ? owner.HtmlImages : context;
            var collection = images as ImageCollection;
            if (collection != null) return collection.GetImage(name);
            var list = images as ImageList;
            if (list != null)
            {
                if (list.Images.ContainsKey(name)) return list.Images[name];
                int index;
                return int.TryParse(name, out index) && index >= 0 && index < list.Images.Count ? list.Images[index] : null;
            }
            return null;
        }
    }
}
