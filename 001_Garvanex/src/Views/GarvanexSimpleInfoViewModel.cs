/*
 * Holds the text, heading, 32-pixel image type and optional help URL shown by the simple info
 * dialog, all fixed at construction. It also exposes a command that opens the help URL and is
 * enabled only when a URL is present.
 */
using System;
using System.Diagnostics;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views
{
    public class GarvanexSimpleInfoViewModel : DialogViewModel
    {
        public GarvanexSimpleInfoViewModel(string caption, ImageType imageType32, string heading, string text, string onlineHelpUrl = "")
        {
            Caption = caption;
            Heading = heading;
            ImageType = imageType32;
            Text = text;
            OnlineHelpUrl = onlineHelpUrl;

            HardCommand onlineHelpCommand = new HardCommand(ExecuteOnlineHelpCommand, CanExecuteOnlineHelpCommand);
            OnlineHelpCommand = onlineHelpCommand;
            RegisterCommand(onlineHelpCommand);
        }

        #region properties

        public ImageType ImageType { get; private set; }

        public string Text { get; private set; }

        public string OnlineHelpUrl { get; private set; }

        public ICommand OnlineHelpCommand { get; private set; }

        public string Heading { get; private set; }

        #endregion properties

        private void ExecuteOnlineHelpCommand()
        {
            try
            {
                // The URL is handed to the shell; failures to launch are ignored.
                Process.Start(OnlineHelpUrl);
            }
            catch (Exception)
            {
                // Skip errors
            }
        }

        private bool CanExecuteOnlineHelpCommand()
        {
            // The default empty URL, as well as null or whitespace, keeps the help command
            // disabled.
            return !string.IsNullOrWhiteSpace(OnlineHelpUrl);
        }
    }
}
