// Stand-in for DevExpress WinForms: parses the HTML-like markup of labels and editors into blocks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils.Text.Internal
{
    /// <summary>
    /// Tags: b, i, u, s, color=, backcolor=, size=[+|-]n, href=, image=name[;size=w,h], br, nbsp;
    /// entities &amp;lt; &amp;gt; &amp;amp; &amp;quot;; a doubled bracket (&lt;&lt; or &gt;&gt;) is the bracket as text.
    /// Text is split into words and white-space runs.
    /// </summary>
    public static class StringParser
    {
        public static StringBlockList Parse(Color foreColor, Color backColor, HyperlinkSettings linkSettings, int fontSize, string text, bool allowNewLines)
        {
            var font = Control.DefaultFont;
            return Parse(new Font(font.FontFamily, fontSize > 0 ? fontSize : font.Size), foreColor, backColor, linkSettings, text, allowNewLines);
        }

        public static StringBlockList Parse(Font baseFont, Color foreColor, Color backColor, HyperlinkSettings linkSettings, string text, bool allowNewLines)
        {
            linkSettings = linkSettings ?? new HyperlinkSettings();
            var result = new StringBlockList();
            var styles = new Stack<FontStyle>();
            var sizes = new Stack<float>();
            var colors = new Stack<Color>();
            var backs = new Stack<Color>();
            var links = new Stack<string>();
            var style = baseFont.Style;
            var size = baseFont.Size;
            var color = foreColor;
            var back = backColor;
            string link = null;
            var fonts = new Dictionary<string, Font>();
            var buffer = new StringBuilder();
            var line = 0;
            text = text ?? string.Empty;

            Func<Font> currentFont = () =>
            {
                var key = size.ToString(CultureInfo.InvariantCulture) + "|" + (int)style;
                Font f;
                if (!fonts.TryGetValue(key, out f))
                    fonts[key] = f = (size == baseFont.Size && style == baseFont.Style) ? baseFont : new Font(baseFont.FontFamily, Math.Max(1f, size), style, baseFont.Unit);
                return f;
            };
            Action flush = () =>
            {
                if (buffer.Length == 0) return;
                var s = buffer.ToString();
                buffer.Clear();
                var start = 0;
                for (var i = 1; i <= s.Length; i++)
                {
                    if (i < s.Length && char.IsWhiteSpace(s[i]) == char.IsWhiteSpace(s[i - 1])) continue;
                    result.Add(new StringBlock
                    {
                        Type = link != null ? StringBlockType.Link : StringBlockType.Text,
                        Text = s.Substring(start, i - start),
                        Font = currentFont(),
                        ForeColor = link != null ? linkSettings.Color : color,
                        BackColor = back,
                        Link = link,
                        LineNumber = line,
                    });
                    start = i;
                }
            };
            Action lineBreak = () =>
            {
                flush();
                result.Add(new StringBlock { Type = StringBlockType.LineBreak, Text = string.Empty, Font = currentFont(), LineNumber = line });
                line++;
            };

            var pos = 0;
            while (pos < text.Length)
            {
                var c = text[pos];
                if ((c == '<' || c == '>') && pos + 1 < text.Length && text[pos + 1] == c) { buffer.Append(c); pos += 2; continue; }
                if (c == '<')
                {
                    var end = text.IndexOf('>', pos + 1);
                    if (end < 0) { buffer.Append(c); pos++; continue; }
                    var tag = text.Substring(pos + 1, end - pos - 1).Trim();
                    pos = end + 1;
                    var closing = tag.StartsWith("/", StringComparison.Ordinal);
                    if (closing) tag = tag.Substring(1).Trim();
                    var eq = tag.IndexOf('=');
                    var name = (eq >= 0 ? tag.Substring(0, eq) : tag).Trim().ToLowerInvariant();
                    var value = eq >= 0 ? tag.Substring(eq + 1).Trim().Trim('"', '\'') : null;
                    switch (name)
                    {
                        case "b": case "i": case "u": case "s":
                            flush();
                            var flag = name == "b" ? FontStyle.Bold : name == "i" ? FontStyle.Italic : name == "u" ? FontStyle.Underline : FontStyle.Strikeout;
                            if (closing) style = styles.Count > 0 ? styles.Pop() : baseFont.Style;
                            else { styles.Push(style); style |= flag; }
                            break;
                        case "size":
                            flush();
                            if (closing) size = sizes.Count > 0 ? sizes.Pop() : baseFont.Size;
                            else { sizes.Push(size); size = ParseSize(value, size); }
                            break;
                        case "color":
                            flush();
                            if (closing) color = colors.Count > 0 ? colors.Pop() : foreColor;
                            else { colors.Push(color); color = ParseColor(value, color); }
                            break;
                        case "backcolor":
                            flush();
                            if (closing) back = backs.Count > 0 ? backs.Pop() : backColor;
                            else { backs.Push(back); back = ParseColor(value, back); }
                            break;
                        case "href":
                            flush();
                            if (closing) link = links.Count > 0 ? links.Pop() : null;
                            else { links.Push(link); link = value ?? string.Empty; }
                            break;
                        case "br":
                            lineBreak();
                            break;
                        case "nbsp":
                            buffer.Append('\u00A0');
                            break;
                        case "image":
                            if (closing) break;
                            flush();
                            result.Add(ParseImage(value, line, currentFont()));
                            break;
                        default:
                            buffer.Append('<').Append(closing ? "/" : string.Empty).Append(tag).Append('>');
                            break;
                    }
                    continue;
                }
                if (c == '&')
                {
                    var end = text.IndexOf(';', pos + 1);
                    if (end > pos && end - pos <= 6)
                    {
                        var entity = text.Substring(pos + 1, end - pos - 1);
                        var decoded = entity == "lt" ? "<" : entity == "gt" ? ">" : entity == "amp" ? "&" : entity == "quot" ? "\"" : entity == "nbsp" ? "\u00A0" : null;
                        if (decoded != null) { buffer.Append(decoded); pos = end + 1; continue; }
                    }
                }
                if (allowNewLines && (c == '\n' || c == '\r'))
                {
                    if (c == '\r' && pos + 1 < text.Length && text[pos + 1] == '\n') pos++;
                    lineBreak();
                    pos++;
                    continue;
                }
                buffer.Append(c);
                pos++;
            }
            flush();
            return result;
        }

        private static StringBlock ParseImage(string value, int line, Font font)
        {
            var block = new StringBlock { Type = StringBlockType.Image, Text = string.Empty, LineNumber = line, Font = font };
            var parts = (value ?? string.Empty).Split(';');
            block.ImageName = parts[0].Trim();
            for (var i = 1; i < parts.Length; i++)
            {
                var kv = parts[i].Split('=');
                if (kv.Length != 2 || kv[0].Trim().ToLowerInvariant() != "size") continue;
                var wh = kv[1].Split(',');
                int w, h;
                if (wh.Length == 2 && int.TryParse(wh[0].Trim(), out w) && int.TryParse(wh[1].Trim(), out h)) block.Size = new Size(w, h);
            }
            return block;
        }

        private static float ParseSize(string value, float current)
        {
            float v;
            if (string.IsNullOrEmpty(value) || !float.TryParse(value.TrimStart('+'), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return current;
            return value[0] == '+' || value[0] == '-' ? current + v : v;
        }

        internal static Color ParseColor(string value, Color current)
        {
            if (string.IsNullOrEmpty(value)) return current;
            try
            {
                var parts = value.Split(',');
                if (parts.Length == 3 || parts.Length == 4)
                {
                    var n = Array.ConvertAll(parts, p => int.Parse(p.Trim(), CultureInfo.InvariantCulture));
                    return n.Length == 3 ? Color.FromArgb(n[0], n[1], n[2]) : Color.FromArgb(n[0], n[1], n[2], n[3]);
                }
                if (value.StartsWith("#", StringComparison.Ordinal))
                {
                    var hex = value.Substring(1);
                    var argb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    return hex.Length <= 6 ? Color.FromArgb(255, Color.FromArgb(argb)) : Color.FromArgb(argb);
                }
                var named = Color.FromName(value);
                return named.IsKnownColor ? named : current;
            }
            catch (FormatException)
            {
                return current;
            }
        }
    }
}
