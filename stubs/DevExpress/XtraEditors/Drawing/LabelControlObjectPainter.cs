// Stand-in for DevExpress WinForms: draws a label's image and its plain or markup text.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;

namespace DevExpress.XtraEditors.Drawing
{
    public class LabelControlObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var le = (LabelInfoArgs)e;
            var owner = le.ViewInfo.OwnerControl;
            var image = owner == null ? null : owner.Image ?? GetStateImage(le);
            if (image != null && !le.ImageRect.IsEmpty)
            {
                if ((le.State & ObjectState.Disabled) != 0 && le.Appearance.DisabledImage == null)
                    System.Windows.Forms.ControlPaint.DrawImageDisabled(le.Graphics, image, le.ImageRect.X, le.ImageRect.Y, Color.Transparent);
                else
                    le.Graphics.DrawImage(image, le.ImageRect);
            }
            if (string.IsNullOrEmpty(le.Text)) return;
            if (le.ViewInfo.AllowHtmlString) DrawHtmlString(le);
            else DrawString(le);
        }

        private static Image GetStateImage(LabelInfoArgs le)
        {
            var a = le.Appearance;
            if ((le.State & ObjectState.Disabled) != 0 && a.DisabledImage != null) return a.DisabledImage;
            if ((le.State & ObjectState.Pressed) != 0 && a.PressedImage != null) return a.PressedImage;
            if ((le.State & ObjectState.Hot) != 0 && a.HoverImage != null) return a.HoverImage;
            return a.Image;
        }

        protected virtual void DrawString(LabelInfoArgs le)
        {
            var a = le.Appearance;
            var color = (le.State & ObjectState.Disabled) != 0 ? SystemColors.GrayText : a.ForeColor.IsEmpty ? SystemColors.ControlText : a.ForeColor;
            le.Graphics.DrawString(le.Text, a.Font, le.Cache.GetSolidBrush(color), le.TextRect, a.GetStringFormat(le.ViewInfo.DefaultTextOptions));
        }

        protected virtual void DrawHtmlString(LabelInfoArgs le)
        {
            if (le.StringInfo == null) return;
            StringPainter.Default.UpdateLocation(le.StringInfo, le.TextRect);
            StringPainter.Default.DrawString(le.Cache, le.StringInfo);
        }
    }
}
