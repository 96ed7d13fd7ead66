// Stand-in for DevExpress WinForms: a panel showing a caption and a description while work runs.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : PanelControl
    {
        private string _caption = "Please Wait";
        private string _description = "Loading ...";

        public ProgressPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Invalidate(); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; Invalidate(); }
        }

        /// <summary>
        /// Draws only the caption and description text; the DevExpress panel also shows an animated
        /// wait indicator beside them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = Rectangle.Inflate(ClientRectangle, -8, -4);
            var half = r.Height / 2;
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, _caption, bold, new Rectangle(r.Left, r.Top, r.Width, half), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis);
            }
            TextRenderer.DrawText(e.Graphics, _description, Font, new Rectangle(r.Left, r.Top + half, r.Width, r.Height - half), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
        }
    }
}
