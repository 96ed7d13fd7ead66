using System;
using System.Windows.Forms;
using Garvanex;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Passwords;

namespace Garvanex.Example
{
    /// <summary>
    /// Starts the library the way a client program does: the preferred culture, a set-password
    /// dialog, then a message box with what was entered; each result goes to standard output.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();

            var culture = CultureInfoConfiguration.GetPreferredCultureInfo();
            Console.WriteLine("Preferred culture: " + culture.Name);

            // No password exists yet, so the dialog sets one rather than changing it.
            var viewModel = new SetPasswordDialogViewModel();
            viewModel.ExistingPass.IsApplicable = false;
            var result = DialogUtils.ShowDialogView(new SetPasswordView { ViewModel = viewModel });
            Console.WriteLine("Set password: " + (result ? "accepted" : "cancelled"));

            var text = result
                ? string.Format("Password of {0} characters, hint \"{1}\".", (viewModel.Pass1.ValueT ?? string.Empty).Length, viewModel.Hint.ValueT)
                : "No password was set.";
            var answer = DialogUtils.ShowMessageBox("Example", "Set password", text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            Console.WriteLine("Message box: " + answer.DialogResult);
        }
    }
}
