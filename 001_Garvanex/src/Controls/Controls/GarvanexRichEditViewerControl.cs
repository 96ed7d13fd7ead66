/*
 * A rich edit control preset to the simple view with a footer back color. Its helpers shift layout
 * bounds of document positions by ViewBounds and test whether positions and ranges are visible.
 */
namespace Garvanex.Controls.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Office.Utils;
    using DevExpress.XtraRichEdit.API.Native;

    [ToolboxItem(true)]
    public class GarvanexRichEditViewerControl : DevExpress.XtraRichEdit.RichEditControl
    {
        public GarvanexRichEditViewerControl()
        {
            // Layout is suspended while the view settings change; ResumeLayout(false) resumes
            // without forcing an immediate layout pass.
            SuspendLayout();
            Views.SimpleView.BackColor = UiGlobals.FooterBackColor;
            Views.SimpleView.Padding = new Padding(5);
            ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            ResumeLayout(false);
        }

        public new Rectangle GetLayoutPhysicalBoundsFromPositionWithOffset(DocumentPosition position)
        {
            // Empty bounds mean the position has no layout box, and they are returned without an
            // offset.
            var res = base.GetLayoutPhysicalBoundsFromPosition(position);
            if (res == Rectangle.Empty)
                return res;

            // Example: bounds at (10,20) with ViewBounds at (5,5) become (15,25).
            res.Offset(ViewBounds.X, ViewBounds.Y);
            return res;
        }

        public new Rectangle GetLayoutLogicalBoundsFromPosition(DocumentPosition position)
        {
            return base.GetLayoutLogicalBoundsFromPosition(position);
        }

        public new Rectangle ViewBounds { get { return base.ViewBounds; } }
        public new Rectangle ClientBounds { get { return base.ClientBounds; } }

        public bool IsPositionVisible(DocumentPosition position)
        {
            var rect = base.GetLayoutPhysicalBoundsFromPosition(position);
            if (rect == Rectangle.Empty)
                return false;

            var viewBounds = ViewBounds;
            rect.Offset(viewBounds.X, viewBounds.Y);
            // A position counts as visible when the top-left or the bottom-right corner of its box
            // lies inside the view.
            return viewBounds.Contains(rect.Left, rect.Top) || viewBounds.Contains(rect.Right, rect.Bottom);
        }

        public bool IsRangeVisible(DocumentRange range)
        {
            // Only the endpoints are tested, so a range whose two ends are both off-screen yields
            // false even if its middle is shown.
            return IsPositionVisible(range.Start) || IsPositionVisible(range.End);
        }

        public string GetSelectionText()
        {
            // The text is read for the document's current selection.
            var selection = Document.Selection;
            return Document.GetText(selection);
        }
    }
}
