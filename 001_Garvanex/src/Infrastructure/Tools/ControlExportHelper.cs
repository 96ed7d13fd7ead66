/*
 * Renders a WinForms control and its visible descendants into a new Bitmap of the control's size.
 * The Graphics overload of PrintRecursiveControl prepares an off-screen memory DC. The recursive
 * overload then paints each control into that DC at its offset. It uses WM_PRINT, or for
 * WebBrowserBase and AxHost it copies the control's window DC, and then blits the clipped part
 * onto the target. Children are painted from the bottom of the z-order up. Each control's
 * OptimizedDoubleBuffer style is switched off by reflection while it is painted and restored
 * afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing.Helpers;

namespace Garvanex.Infrastructure.Tools
{
    internal static class ControlExportHelper
    {
        private static bool IsActiveXControl(Control control)
        {
            return control is WebBrowserBase || control is AxHost;
        }

        /// <summary>
        /// Returns null for a null control or a zero or negative size. The caller owns the Bitmap,
        /// which stays blank for a disposed or hidden control.
        /// </summary>
        public static Image GetControlImage(Control ctl)
        {
            if (ctl == null || ctl.Size.Width <= 0 || ctl.Size.Height <= 0)
            {
                return null;
            }

            var image = new Bitmap(ctl.Size.Width, ctl.Size.Height);
            using (var graphics = Graphics.FromImage(image))
            {
                PrintRecursiveControl(ctl, graphics);
            }

            return image;
        }

        /// <summary>
        /// Copies pixels from the control's own window DC instead of asking the control to paint.
        /// Destination 0,0 is a logical point, so the viewport origin set by PrintControl puts the
        /// copy at the control's offset.
        /// </summary>
        private static void PrintActiveXControl(IntPtr handle, IntPtr hdc, Rectangle rect)
        {
            var sourceDC = (IntPtr)NativeMethods.GetDC((NativeMethods.HWND)handle);
            try
            {
                NativeMethods.BitBlt(hdc, 0, 0, rect.Width, rect.Height, sourceDC, 0, 0,
                    0xCC0020 /* SRCCOPY */);
            }
            finally
            {
                NativeMethods.ReleaseDC(handle, sourceDC);
            }
        }

        /// <summary>
        /// The finally runs on both paint paths, including the early return. It restores the
        /// viewport origin and copies only the clip region from the memory DC to hdc at the same
        /// coordinates.
        /// </summary>
        private static void PrintControl(Control control, IntPtr hdc, IntPtr memoryDC, Rectangle rect, Rectangle clip)
        {
            NativeMethods.POINT wpOrg;
            NativeMethods.SetViewportOrgEx(memoryDC, rect.X, rect.Y, out wpOrg);
            try
            {
                if (IsActiveXControl(control))
                {
                    PrintActiveXControl(control.Handle, memoryDC, rect);
                    return;
                }

                var flags = NativeMethods.PrintOptions.Children | NativeMethods.PrintOptions.Erase |
                    NativeMethods.PrintOptions.Client;
                NativeMethods.SendMessage(control.Handle, 791 /*WM_PRINT*/, memoryDC, (IntPtr)flags);
            }
            finally
            {
                NativeMethods.SetViewportOrgEx(memoryDC, wpOrg.X, wpOrg.Y, out wpOrg);
                NativeMethods.BitBlt(hdc, clip.X, clip.Y, clip.Width, clip.Height, memoryDC, clip.X, clip.Y, 0xCC0020 /* SRCCOPY */);
            }
        }

        private static void PrintRecursiveControl(Control control, IntPtr hdc, IntPtr memoryDC, Rectangle rect, Rectangle clip)
        {
            // This happens before the visibility check, so a hidden control's style is also
            // toggled and then restored in finally.
            var oldValue = EnableDoubleBuffer(control, false);
            try
            {
                if (!control.Visible)
                {
                    return;
                }

                PrintControl(control, hdc, memoryDC, rect, clip);
                if (IsActiveXControl(control))
                {
                    return;
                }

                var clientLocation = ScreenCaptureHelper.GetClientLocation(control.Handle);
                // Child Bounds are relative to the parent's client area, so rect is first shifted
                // by the offset GetClientLocation returns.
                rect.Offset(clientLocation);

                foreach (Control child in GetChildControlsWithCorrectZOrder(control))
                {
                    if (!child.Visible)
                    {
                        continue;
                    }

                    var childRectToPrint = child.Bounds;
                    childRectToPrint.Offset(rect.Location);
                    // Children are clipped by the parent's clip, not by its full rect. Example:
                    // rect at (10,20) with client offset (2,3) becomes (12,23). Child Bounds
                    // (5,5,30,10) then map to (17,28,30,10), which lies inside clip
                    // (10,20,100,50), so that whole rectangle is printed. A child outside the clip
                    // is skipped along with its subtree.
                    var inter = Rectangle.Intersect(clip, childRectToPrint);
                    if (!inter.IsEmpty)
                    {
                        PrintRecursiveControl(child, hdc, memoryDC, childRectToPrint, inter);
                    }
                }
            }
            finally
            {
                EnableDoubleBuffer(control, oldValue);
            }
        }

        /// <summary>
        /// Controls holds the topmost child at index 0, so the reversed copy paints the bottom-most
        /// child first and upper siblings land on top.
        /// </summary>
        private static IList GetChildControlsWithCorrectZOrder(Control control)
        {
            var list = new ArrayList(control.Controls);
            list.Reverse();
            return list;
        }

        private static void PrintRecursiveControl(Control control, Graphics gr)
        {
            if (control == null || control.IsDisposed || !control.Visible)
            {
                return;
            }

            var clientLocation = ScreenCaptureHelper.GetClientLocation(control.Handle);
            var rect = new Rectangle(0, 0, control.Width, control.Height);
            // Placing rect at the negated client offset puts the client area at 0,0 once the
            // recursive step adds the offset back. The memory bitmap matches the control's size.
            rect.Offset(-clientLocation.X, -clientLocation.Y);
            var clip = new PaintEventArgs(gr, rect).ClipRectangle;
            
            var targetDC = gr.GetHdc();
            
            var memoryDC = NativeMethods.CreateCompatibleDC(targetDC);
            var bitmapHandle = NativeMethods.CreateCompatibleBitmap(targetDC, clip.Width, clip.Height);
            var oldBitmap = IntPtr.Zero;
            
            try
            {
                oldBitmap = NativeMethods.SelectObject(memoryDC, bitmapHandle);
                PrintRecursiveControl(control, targetDC, memoryDC, clip, clip);
            }
            finally
            {
                // Deselects the bitmap before deleting it, deletes the memory DC, and releases the
                // HDC last. The Graphics must not be drawn on between GetHdc and ReleaseHdc.
                NativeMethods.SelectObject(memoryDC, oldBitmap);
                NativeMethods.DeleteObject(bitmapHandle);
                NativeMethods.DeleteDC(memoryDC);
                gr.ReleaseHdc(targetDC);
            }

        }

        /// <summary>
        /// Reads the style through the non-public GetStyle, calls SetStyle only when the value
        /// differs, and returns the prior value so the caller can restore it. If GetStyle is not
        /// found, false is returned; if SetStyle is not found, nothing changes.
        /// </summary>
        private static bool EnableControlStyle(Control control, bool enable, int style)
        {
            bool isDoubleBuffered = InvokeMethod<bool>(control, "GetStyle", new object[] { style });
            if (isDoubleBuffered != enable)
            {
                InvokeMethod(control, "SetStyle", new object[] { style, enable });
            }
            return isDoubleBuffered;
        }

        private static bool EnableDoubleBuffer(Control control, bool enable)
        {
            return EnableControlStyle(control, enable, (int)ControlStyles.OptimizedDoubleBuffer);
        }


        private static void InvokeMethod(Control control, string method, object[] args)
        {
            var methodInfo = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            if (methodInfo == null)
            {
                return;
            }

            methodInfo.Invoke(control, args);
        }

        private static T InvokeMethod<T>(Control control, string method, object[] args)
        {
            var methodInfo = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            if (methodInfo != null)
            {
                return (T)methodInfo.Invoke(control, args);
            }
            return default(T);
        }
    }
}
