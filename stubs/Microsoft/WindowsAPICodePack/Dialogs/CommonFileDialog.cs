// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: base of the common file dialogs; not supported on this platform.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public abstract class CommonFileDialog
    {
        /// <summary>False: the stand-in has no shell dialog, so callers take their WinForms dialog instead.</summary>
        public static bool IsPlatformSupported { get { return false; } }

        public string InitialDirectory { get; set; }
        public string FileName { get; protected set; }

        public CommonFileDialogResult ShowDialog()
        {
            return ShowCore(null);
        }

        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            return ShowCore(ownerWindowHandle == IntPtr.Zero ? null : new WindowHandle(ownerWindowHandle));
        }

        protected abstract CommonFileDialogResult ShowCore(IWin32Window owner);

        private sealed class WindowHandle : IWin32Window
        {
            public WindowHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
