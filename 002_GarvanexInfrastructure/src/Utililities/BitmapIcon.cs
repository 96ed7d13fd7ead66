using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A window icon made from a bitmap. The icon handle belongs to this object, so the icon can
    /// be used until Dispose, which releases the handle.
    /// </summary>
    public class BitmapIcon : IDisposable
    {
        private IntPtr _handle;

        public BitmapIcon(Bitmap bitmap)
        {
            _handle = bitmap.GetHicon();
            Icon = Icon.FromHandle(_handle);
        }

        public Icon Icon { get; private set; }

        public void Dispose()
        {
            if (Icon == null)
                return;
            Icon.Dispose();
            Icon = null;
            // Only Windows hands out a native icon handle that must be destroyed; elsewhere the
            // handle is the bitmap copy that Icon.Dispose already released.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                DestroyIcon(_handle);
            _handle = IntPtr.Zero;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);
    }
}
