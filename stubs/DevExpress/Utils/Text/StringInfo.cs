// Stand-in for DevExpress WinForms: the laid-out blocks of a markup string.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Text.Internal;

namespace DevExpress.Utils.Text
{
    public class StringInfo
    {
        public StringInfo()
        {
            Blocks = new StringBlockList();
            BlocksBounds = new List<Rectangle>();
        }

        public StringBlockList Blocks { get; internal set; }
        public List<Rectangle> BlocksBounds { get; internal set; }
        public string SourceString { get; internal set; }
        public Rectangle OriginalBounds { get; internal set; }
        public Rectangle Bounds { get; internal set; }
        internal object Context { get; set; }
        public StringFormat Format { get; internal set; }
        public Color ForeColor { get; internal set; }

        /// <summary>The link block under the point, or null.</summary>
        public StringBlock GetLinkByPoint(Point pt)
        {
            for (var i = 0; i < Blocks.Count && i < BlocksBounds.Count; i++)
                if (Blocks[i].Type == StringBlockType.Link && BlocksBounds[i].Contains(pt)) return Blocks[i];
            return null;
        }

        public void UpdateAppearanceColors(AppearanceObject appearance)
        {
            if (appearance != null) ForeColor = appearance.ForeColor;
        }
    }
}
