/*
 * Measures the splitter as the larger of the owning container's MinSplitterSize and the painter's
 * minimum bounds.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Controls
{
    public class GarvanexSplitContainerViewInfo : SplitContainerViewInfo
    {
        public GarvanexSplitContainerViewInfo(GarvanexSplitContainer container)
            : base(container)
        {
        }

        protected override int GetSplitterSize()
        {
            // Graphics taken with AddGraphics must always be released, so the release sits in
            // finally and also runs if measuring throws.
            GInfo.AddGraphics(null);
            try
            {
                return CalcSize(GInfo.Graphics);
            }
            finally
            {
                GInfo.ReleaseGraphics();
            }
        }

        protected virtual int CalcSize(Graphics g)
        {
            var minBounds = ObjectPainter.CalcObjectMinBounds(g, Splitter.Painter, Splitter.Info);
            // The cast requires a GarvanexSplitContainer owner. For example, a MinSplitterSize of
            // 8 against a painter minimum of 5 gives 8, and a MinSplitterSize of 0 gives 5.
            return Math.Max(((GarvanexSplitContainer) Container).MinSplitterSize, Helper.GetSize(minBounds.Size));
        }
    }
}
