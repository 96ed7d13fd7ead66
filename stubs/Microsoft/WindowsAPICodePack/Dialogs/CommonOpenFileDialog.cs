// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: pick a file or a folder, shown through the WinForms dialogs.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }

        protected override CommonFileDialogResult ShowCore(IWin32Window owner)
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? string.Empty })
                {
                    if (dialog.ShowDialog(owner) != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            using (var dialog = new OpenFileDialog { InitialDirectory = InitialDirectory ?? string.Empty, Multiselect = Multiselect })
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK) return CommonFileDialogResult.Cancel;
                // With Multiselect this keeps only the first pick; the library's dialog lists
                // every pick in FileNames.
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
