// Stand-in for DevExpress WinForms: where a window's client area starts inside the window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing.Helpers
{
    public static class ScreenCaptureHelper
    {
        public static Point GetClientLocation(IntPtr hwnd)
        {
            var control = Control.FromHandle(hwnd);
            if (control == null)
                return Point.Empty;
            var window = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            var client = control.RectangleToScreen(control.ClientRectangle);
            return new Point(client.X - window.X, client.Y - window.Y);
        }
    }
}
