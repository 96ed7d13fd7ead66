// Stand-in for DevExpress WinForms: paints a button editor and its buttons.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class ButtonEditPainter : TextEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            var vi = info.ViewInfo as ButtonEditViewInfo;
            var item = vi == null ? null : vi.Item as RepositoryItemButtonEdit;
            if (vi == null || vi.ButtonsRect.Width <= 0) return;
            var x = vi.ButtonsRect.X;
            var buttons = new System.Collections.Generic.List<EditorButton>();
            if (item != null) foreach (EditorButton b in item.Buttons) if (b.Visible) buttons.Add(b);
            while (buttons.Count < vi.ButtonCount) buttons.Add(new EditorButton(ButtonPredefines.Combo));
            for (var i = 0; i < vi.ButtonCount; i++)
            {
                var button = buttons[i];
                var r = new System.Drawing.Rectangle(x, vi.ButtonsRect.Y, ButtonEditViewInfo.ButtonWidth, vi.ButtonsRect.Height);
                // Kinds other than Combo and DropDown get a blank button here; DevExpress draws
                // each kind's glyph.
                if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
                    ControlPaint.DrawComboButton(info.Graphics, r, button.Enabled ? ButtonState.Flat : ButtonState.Inactive);
                else
                    ControlPaint.DrawButton(info.Graphics, r, button.Enabled ? ButtonState.Flat : ButtonState.Inactive);
                x += ButtonEditViewInfo.ButtonWidth;
            }
        }
    }
}
