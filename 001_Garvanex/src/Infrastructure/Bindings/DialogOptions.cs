/*
 * Bundles immutable settings for showing a dialog window, and pairs a DialogResult with a Shown
 * flag that converts back to a plain DialogResult.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System.Windows.Forms;

    public class DialogOptions
    {
        public readonly FormStartPosition FormStartPosition;
        public readonly FormWindowState FormWindowState;
        public readonly Screen Screen;
        public readonly bool ShowInTaskBar;

        public DialogOptions(bool showInTaskbar = false,
                             FormStartPosition formStartPosition = FormStartPosition.CenterParent,
                             Screen screen = null,
                             FormWindowState formWindowState = FormWindowState.Normal)
        {
            ShowInTaskBar = showInTaskbar;
            FormStartPosition = formStartPosition;
            Screen = screen;
            FormWindowState = formWindowState;
        }

        /// <summary>
        /// Creates a new instance on each access, with the same values as a constructor call that
        /// passes no arguments.
        /// </summary>
        public static DialogOptions Default
        {
            get
            {
                return new DialogOptions(showInTaskbar: false, formStartPosition: FormStartPosition.CenterParent,
                                         screen: null, formWindowState: FormWindowState.Normal);
            }
        }
    }

    public class DialogResultEx
    {
        public DialogResultEx(DialogResult dialogResult, bool shown = true)
        {
            DialogResult = dialogResult;
            Shown = shown;
        }

        public DialogResult DialogResult { get; private set;}

        public bool Shown { get; private set; }

        /// <summary>
        /// Wraps a plain result with Shown set to true.
        /// </summary>
        public static explicit operator DialogResultEx(DialogResult dialogResult)
        {
            return new DialogResultEx(dialogResult);
        }

        /// <summary>
        /// Lets a DialogResultEx be used wherever a DialogResult is expected; a null instance
        /// cannot be converted, since the operator reads its property.
        /// </summary>
        public static implicit operator DialogResult(DialogResultEx dialogResult)
        {
            return dialogResult.DialogResult;
        }
    }
}
