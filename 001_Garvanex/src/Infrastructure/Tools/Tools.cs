/*
 * Helpers for WinForms UI: a recursive pass that replaces control texts through UiGlobals.ToUi, a
 * folder picker that chooses between two dialog kinds, and a ConsoleColor to Color conversion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Garvanex.Infrastructure.Tools
{
    public static class Tools
    {
        /// <summary>
        /// Walks the control and all its descendants depth first, writing Text only when ToUi
        /// returns something different. Any exception from one control's text is swallowed, so the
        /// walk still goes on to its children.
        /// </summary>
        public static void ParseControl(this Control control)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(control.Text))
                {
                    var englishText = UiGlobals.ToUi(control.Text);
                    if (englishText != control.Text)
                    {
                        control.Text = englishText;
                    }
                }
            }
            catch (Exception)
            {
            }

            foreach (var child in control.Controls)
            {
                // GarvanexXtraView children are skipped; each maps its own texts.
                if (child is GarvanexXtraView)
                {
                    continue;
                }

                ParseControl((Control)child);
            }
        }

        private static bool BrowseForFolderVista(ref string path, IWin32Window owner = null)
        {
            var dialog = new CommonOpenFileDialog()
            {
                IsFolderPicker = true,
                InitialDirectory = path,
                Multiselect = false
            };

            var ownerHandle = owner != null ? owner.Handle : IntPtr.Zero;

            // A null owner, or one whose handle is zero, opens the dialog without an owner window.
            var result = ownerHandle == IntPtr.Zero ? dialog.ShowDialog() : dialog.ShowDialog(ownerHandle);
            if (result != CommonFileDialogResult.Ok)
            {
                return false;
            }

            path = dialog.FileName;
            return true;
        }

        private static bool BrowseForFolderXp(ref string path, IWin32Window owner = null)
        {
            var dialog = new FolderBrowserDialog()
            {
                SelectedPath = path,
                ShowNewFolderButton = true
            };

            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                path = dialog.SelectedPath;
                return true;
            }

            return false;
        }

        public static bool BrowseForFolder(ref string path, IWin32Window owner = null)
        {
            // Uses the Windows API Code Pack dialog where CommonFileDialog reports support, and
            // FolderBrowserDialog otherwise. path seeds the initial folder and is replaced only
            // when the user confirms; the return value says whether it was.
            if (!CommonFileDialog.IsPlatformSupported)
            {
                return BrowseForFolderXp(ref path, owner);
            }

            return BrowseForFolderVista(ref path, owner);
        }

        public static Color ToColor(this ConsoleColor c)
        {
            int[] cColors = { 0x0, 0x80, 0x8000, 0x8080, 0x800000, 0x800080, 0x808000, 0xc0c0c0, 0x808080, 0xff, 0xff00, 0xffff, 0xff0000, 0xff00ff, 0xffff00, 0xffffff };
            // The table is indexed by the ConsoleColor's numeric value. Its entries carry no alpha
            // byte, so FromArgb(255, ...) makes the result opaque.
            var colorInt = cColors[(int)c];

            return Color.FromArgb(255, Color.FromArgb(colorInt));
        }
    }
}
