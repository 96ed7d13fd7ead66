// Stand-in for DevExpress WinForms: OS version check.
using System;

namespace DevExpress.Utils.Drawing.Helpers
{
    public static class NativeVista
    {
        public static bool IsVista
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }
    }
}
