// Stand-in for DevExpress WinForms: the GDI calls that ControlExportHelper makes, done on managed bitmaps.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing.Helpers
{
    /// <summary>
    /// Device contexts here are handles to managed bitmaps: a memory DC draws into the bitmap
    /// selected into it, a window DC reads its control, and any other handle is a Graphics HDC.
    /// </summary>
    public static class NativeMethods
    {
        private const int WM_PRINT = 0x0317;

        private static readonly Dictionary<IntPtr, object> Objects = new Dictionary<IntPtr, object>();
        private static long _lastHandle = 0x10000;

        [Flags]
        public enum PrintOptions
        {
            CheckVisible = 0x01,
            NonClient = 0x02,
            Client = 0x04,
            EraseBackground = 0x08,
            Erase = EraseBackground,
            Children = 0x10
        }

        public struct POINT
        {
            public int X;
            public int Y;
        }

        public struct HWND
        {
            private readonly IntPtr _handle;

            private HWND(IntPtr handle)
            {
                _handle = handle;
            }

            public static explicit operator HWND(IntPtr handle)
            {
                return new HWND(handle);
            }

            public static implicit operator IntPtr(HWND hwnd)
            {
                return hwnd._handle;
            }
        }

        private sealed class MemoryDC
        {
            public IntPtr Bitmap;
            public Point Origin;
        }

        private sealed class WindowDC
        {
            public Control Control;
        }

        public static IntPtr GetDC(HWND hwnd)
        {
            return Add(new WindowDC { Control = Control.FromHandle(hwnd) });
        }

        public static int ReleaseDC(IntPtr hwnd, IntPtr hdc)
        {
            return Objects.Remove(hdc) ? 1 : 0;
        }

        public static IntPtr CreateCompatibleDC(IntPtr hdc)
        {
            return Add(new MemoryDC());
        }

        public static IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height)
        {
            return Add(new Bitmap(Math.Max(1, width), Math.Max(1, height)));
        }

        /// <summary>
        /// Only bitmaps selected into memory DCs are tracked, and the first call returns zero,
        /// unlike GDI, where a new memory DC already holds a default 1x1 monochrome bitmap whose
        /// handle is returned.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
        {
            var dc = Get<MemoryDC>(hdc);
            if (dc == null)
                return IntPtr.Zero;
            var old = dc.Bitmap;
            dc.Bitmap = obj;
            return old;
        }

        public static bool DeleteObject(IntPtr obj)
        {
            var bitmap = Get<Bitmap>(obj);
            if (bitmap != null)
                bitmap.Dispose();
            return Objects.Remove(obj);
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            return Objects.Remove(hdc);
        }

        /// <summary>
        /// Fails on any DC but a memory DC, and the origin moves only WM_PRINT output, not BitBlt
        /// coordinates, unlike GDI.
        /// </summary>
        public static bool SetViewportOrgEx(IntPtr hdc, int x, int y, out POINT oldOrigin)
        {
            oldOrigin = new POINT();
            var dc = Get<MemoryDC>(hdc);
            if (dc == null)
                return false;
            oldOrigin.X = dc.Origin.X;
            oldOrigin.Y = dc.Origin.Y;
            dc.Origin = new Point(x, y);
            return true;
        }

        /// <summary>
        /// WM_PRINT draws the control's client area into the memory DC at its viewport origin.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            var control = Control.FromHandle(hwnd);
            var dc = Get<MemoryDC>(wParam);
            var bitmap = dc == null ? null : Get<Bitmap>(dc.Bitmap);
            // Every message but WM_PRINT does nothing here, and the lParam print options are
            // ignored, unlike Win32.
            if (msg != WM_PRINT || control == null || bitmap == null || control.Width <= 0 || control.Height <= 0)
                return IntPtr.Zero;

            using (var image = new Bitmap(control.Width, control.Height))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
                graphics.DrawImageUnscaled(image, dc.Origin);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The rop argument is ignored and the source is alpha-blended onto the target, unlike GDI,
        /// which applies the raster operation.
        /// </summary>
        public static bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int sourceX, int sourceY, int rop)
        {
            if (width <= 0 || height <= 0)
                return false;

            using (var source = Snapshot(hdcSrc))
            {
                if (source == null)
                    return false;
                var target = Get<MemoryDC>(hdcDest);
                var targetBitmap = target == null ? null : Get<Bitmap>(target.Bitmap);
                using (var graphics = targetBitmap != null ? Graphics.FromImage(targetBitmap) : Graphics.FromHdc(hdcDest))
                {
                    graphics.DrawImage(source, new Rectangle(x, y, width, height), new Rectangle(sourceX, sourceY, width, height), GraphicsUnit.Pixel);
                }
            }
            return true;
        }

        private static Bitmap Snapshot(IntPtr hdc)
        {
            var memory = Get<MemoryDC>(hdc);
            if (memory != null)
            {
                var bitmap = Get<Bitmap>(memory.Bitmap);
                return bitmap == null ? null : new Bitmap(bitmap);
            }

            var window = Get<WindowDC>(hdc);
            if (window == null || window.Control == null || window.Control.Width <= 0 || window.Control.Height <= 0)
                return null;
            var image = new Bitmap(window.Control.Width, window.Control.Height);
            window.Control.DrawToBitmap(image, new Rectangle(Point.Empty, window.Control.Size));
            return image;
        }

        private static IntPtr Add(object value)
        {
            var handle = new IntPtr(++_lastHandle);
            Objects[handle] = value;
            return handle;
        }

        private static T Get<T>(IntPtr handle) where T : class
        {
            object value;
            return Objects.TryGetValue(handle, out value) ? value as T : null;
        }
    }
}
