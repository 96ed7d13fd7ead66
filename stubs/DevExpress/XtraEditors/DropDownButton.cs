// Stand-in for DevExpress WinForms: a push button with a drop-down part; the drop-down part raises ShowDropDownControl.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
    public partial class DropDownButton : SimpleButton
    {
        private const int ArrowWidth = 16;
        private DropDownArrowStyle _arrowStyle;

        public event ShowDropDownControlEventHandler ShowDropDownControl;

        public IDXDropDownControl DropDownControl { get; set; }

        internal IDXMenuManager MenuManager { get; set; }

        /// <summary>
        /// Setting Hide also makes the whole button open the drop-down, because ActAsDropDown is
        /// read from this style and cannot be set on its own; in DevExpress, ActAsDropDown is a
        /// separate public property.
        /// </summary>
        public DropDownArrowStyle DropDownArrowStyle { get { return _arrowStyle; } set { _arrowStyle = value; LayoutChanged(); } }

        /// <summary>With the arrow hidden the whole button opens the drop-down.</summary>
        internal bool ActAsDropDown { get { return _arrowStyle == DropDownArrowStyle.Hide; } }

        internal Rectangle ArrowBounds
        {
            get { return _arrowStyle == DropDownArrowStyle.Hide ? Rectangle.Empty : new Rectangle(Width - ArrowWidth, 0, ArrowWidth, Height); }
        }

        public virtual bool IsArrowButtonContainsPoint(Point point)
        {
            return ArrowBounds.Contains(point);
        }

        public override Size CalcBestSize()
        {
            var size = base.CalcBestSize();
            if (_arrowStyle != DropDownArrowStyle.Hide) size.Width += ArrowWidth;
            return size;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && (ActAsDropDown || IsArrowButtonContainsPoint(e.Location)))
            {
                ShowDropDown();
                return;
            }
            base.OnMouseClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            var p = PointToClient(Cursor.Position);
            if (ActAsDropDown || (ClientRectangle.Contains(p) && IsArrowButtonContainsPoint(p))) return;
            base.OnClick(e);
        }

        /// <summary>Raises ShowDropDownControl, then shows the drop-down control below the button.</summary>
        internal void ShowDropDown()
        {
            var args = new ShowDropDownControlEventArgs(DropDownControl);
            var handler = ShowDropDownControl;
            if (handler != null) handler(this, args);
            if (args.DropDownControl != null) args.DropDownControl.Show(MenuManager ?? new SkinMenuManager(LookAndFeel), this, new Point(0, Height));
        }

        internal override void DrawButton(Graphics g, Rectangle bounds, PushButtonState state)
        {
            base.DrawButton(g, bounds, state);
            var arrow = ArrowBounds;
            if (arrow.IsEmpty) return;
            g.DrawLine(SystemPens.ControlDark, arrow.X, arrow.Y + 3, arrow.X, arrow.Bottom - 4);
            var cx = arrow.X + arrow.Width / 2;
            var cy = arrow.Y + arrow.Height / 2;
            g.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) });
        }
    }
}
