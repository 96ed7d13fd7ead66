// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: how a common file dialog was closed.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }
}
