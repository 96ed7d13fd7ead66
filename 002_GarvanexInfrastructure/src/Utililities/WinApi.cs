using System;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Windows API calls used by the controls.
	/// </summary>
	public static class WinApi
	{
		/// <summary>
		/// Turns redrawing of a window off (wParam 0) or on (wParam 1).
		/// </summary>
		public const int WM_SETREDRAW = 0x000B;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
