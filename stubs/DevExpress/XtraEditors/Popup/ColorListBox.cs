// Stand-in for DevExpress WinForms: a list of colours to pick from.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class ColorListBox : ListBox
    {
        public ColorListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
        }

        internal Color SelectedColor { get { return SelectedItem is Color ? (Color)SelectedItem : Color.Empty; } }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count && Items[e.Index] is Color)
            {
                var color = (Color)Items[e.Index];
                var swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
                using (var brush = new SolidBrush(color)) e.Graphics.FillRectangle(brush, swatch);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
                TextRenderer.DrawText(e.Graphics, color.Name, e.Font, new Point(swatch.Right + 4, e.Bounds.Y + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }
    }
}
