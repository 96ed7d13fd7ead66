/*
 * Grays the Close entry (SC_CLOSE) in a form's window menu through user32; isEnabled is handed to
 * GetSystemMenu as its revert flag, which asks Windows to restore the default window menu when
 * true.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities.Controls
{
    public static class CloseButtonManager
    {
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x0001;

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        public static void Update(Form form, bool isEnabled)
        {
            EnableMenuItem(GetSystemMenu(form.Handle, isEnabled), SC_CLOSE, MF_GRAYED);
        }
    }
}
