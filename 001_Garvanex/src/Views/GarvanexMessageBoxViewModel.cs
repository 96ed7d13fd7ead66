/*
 * Turns a WinForms button set, default button and icon into the state a message box view binds to:
 * an ordered list of dialog results whose positions are the button indexes, their captions, a
 * default and a cancel index, and images. The constructor fills _dialogResults and the smaller
 * _bypassableDialogResults. ExecuteCommand maps a pressed index back to a result and closes, while
 * the initial state and Cancel use the cancel index. A non-blank id enables the never-ask-again
 * bypass, where IsBypass and Apply both check the bypassable list. The info command opens a nested
 * info dialog once InfoViewModel is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;

namespace Garvanex.Views
{
    /// <summary>
    /// ViewModel for a GarvanexMessageBoxView. Some properties of the GarvanexMessageBoxView are passed with the constructor.
    /// </summary>
    public class GarvanexMessageBoxViewModel : DialogViewModel, IDefaultDialogResultProvider
    {
        #region fields

        /// <summary>
        /// Optional caller captions keyed by result; when present they override the resource text
        /// in GetDialogResultDisplayName, and null means resource text only.
        /// </summary>
        private readonly IDictionary<DialogResult, string> _buttonCaptions;
        /// <summary>
        /// Results that may be remembered for the never-ask-again option: OK for OK and OKCancel,
        /// Yes for YesNo and YesNoCancel, and none for AbortRetryIgnore and RetryCancel.
        /// </summary>
        private readonly IList<DialogResult> _bypassableDialogResults;
        /// <summary>
        /// Results in button order, so the button index passed to the commands is the position in
        /// this list.
        /// </summary>
        private readonly IList<DialogResult> _dialogResults;
        private readonly MessageBoxIcon _icon;
        private readonly string _id;

        /// <summary>
        /// Optional content for the info command; InfoCommand can run only while this is non-null.
        /// </summary>
        private GarvanexSimpleInfoViewModel _infoViewModel;
        private bool _isNeverAskAgainChecked;
        private MessageBoxMode _mode;

        #endregion fields

        #region constructors

        /// <summary>
        /// Creates a new GarvanexMessageBoxViewModel.
        /// </summary>
        /// <param name="id">Id to use skip functionality. If null, no skip functionality is provided.</param>
        /// <param name="buttons">The <see cref="MessageBoxButtons"/> to use.</param>
        /// <param name="icon">The <see cref="MessageBoxIcon"/> to display.</param>
        /// <param name="defaultButton">The <see cref="MessageBoxDefaultButton"/> to use by default.</param>
        /// <param name="buttonCaptions">Optional arbitrary button captions.</param>
        public GarvanexMessageBoxViewModel(string id = null,
                                      MessageBoxButtons buttons = MessageBoxButtons.OK,
                                      MessageBoxIcon icon = MessageBoxIcon.Exclamation,
                                      MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
                                      IDictionary<DialogResult, string> buttonCaptions = null)
        {
            _bypassableDialogResults = new List<DialogResult>();
            _dialogResults = new List<DialogResult>();

            _id = id;
            _icon = icon;
            _buttonCaptions = buttonCaptions;

            HardCommand command = new HardCommand(ExecuteCommand, CanExecuteCommand);
            Command = command;
            RegisterCommand(command);

            HardCommand infoCommand = new HardCommand(ExecuteInfoCommand, CanExecuteInfoCommand);
            InfoCommand = infoCommand;
            RegisterCommand(infoCommand);

            _dialogResults.Clear();
            _bypassableDialogResults.Clear();

            // Each case fixes the button order, the bypassable subset and the cancel index; -1
            // marks a set with no cancel button (AbortRetryIgnore, YesNo). Unknown values fall
            // back to a single OK button.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    _dialogResults.Add(DialogResult.OK);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 0;
                    CanClose = true;
                    break;

                case MessageBoxButtons.OKCancel:
                    _dialogResults.Add(DialogResult.OK);
                    _dialogResults.Add(DialogResult.Cancel);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 1;
                    CanClose = false;
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    _dialogResults.Add(DialogResult.Abort);
                    _dialogResults.Add(DialogResult.Retry);
                    _dialogResults.Add(DialogResult.Ignore);
                    CancelButtonIndex = -1;
                    CanClose = false;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    _dialogResults.Add(DialogResult.Yes);
                    _dialogResults.Add(DialogResult.No);
                    _dialogResults.Add(DialogResult.Cancel);
                    _bypassableDialogResults.Add(DialogResult.Yes);
                    CancelButtonIndex = 2;
                    CanClose = false;
                    break;

                case MessageBoxButtons.YesNo:
                    _dialogResults.Add(DialogResult.Yes);
                    _dialogResults.Add(DialogResult.No);
                    _bypassableDialogResults.Add(DialogResult.Yes);
                    CancelButtonIndex = -1;
                    CanClose = false;
                    break;

                case MessageBoxButtons.RetryCancel:
                    _dialogResults.Add(DialogResult.Retry);
                    _dialogResults.Add(DialogResult.Cancel);
                    CancelButtonIndex = 1;
                    CanClose = false;
                    break;

                default:
                    _dialogResults.Add(DialogResult.OK);
                    _bypassableDialogResults.Add(DialogResult.OK);
                    CancelButtonIndex = 0;
                    CanClose = true;
                    break;
            }

            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    DefaultButtonIndex = 0;
                    break;

                case MessageBoxDefaultButton.Button2:
                    DefaultButtonIndex = 1;
                    break;

                case MessageBoxDefaultButton.Button3:
                    DefaultButtonIndex = 2;
                    break;

                default:
                    DefaultButtonIndex = 0;
                    break;
            }

            // Starts as the cancel button's result, e.g. Cancel for OKCancel (index 1) and None
            // for YesNo (index -1, rejected by GetDialogResult).
            DialogResult = GetDialogResult(CancelButtonIndex);

            // Captions for missing buttons are empty, e.g. OKCancel leaves Command3Text as "", and
            // CanExecuteCommand rejects index 2 because the count is 2.
            Command1Text = _dialogResults.Count > 0 ? GetDialogResultDisplayName(_dialogResults[0]) : "";
            Command2Text = _dialogResults.Count > 1 ? GetDialogResultDisplayName(_dialogResults[1]) : "";
            Command3Text = _dialogResults.Count > 2 ? GetDialogResultDisplayName(_dialogResults[2]) : "";

            // Picks the large picture shown beside the text: Hand and Exclamation share the alert
            // image, and None or an unlisted value shows no picture.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    Image = null;
                    break;

                case MessageBoxIcon.Hand:
                    Image = Images.bg_150_alert;
                    break;

                case MessageBoxIcon.Question:
                    Image = Images.bg_150_question;
                    break;

                case MessageBoxIcon.Exclamation:
                    Image = Images.bg_150_alert;
                    break;

                case MessageBoxIcon.Asterisk:
                    Image = Images.bg_150_info;
                    break;

                default:
                    Image = null;
                    break;
            }

            Update();
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Sets the dialog result to the result of the cancel button.
        /// </summary>
        public void Cancel()
        {
            // Same rule as at construction, so a box without a cancel button goes back to
            // DialogResult.None.
            DialogResult = GetDialogResult(CancelButtonIndex);
        }

        #endregion public methods

        #region public properties

        public int CancelButtonIndex { get; private set; }
        public ICommand Command { get; private set; }

        /// <summary>
        /// Text of the first command button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command1Text { get; private set; }

        /// <summary>
        /// Text of the second command button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command2Text { get; private set; }

        /// <summary>
        /// Text of the third command button.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public string Command3Text { get; private set; }

        [NotifyPropertyChanged(false)]
        public int DefaultButtonIndex { get; private set; }

        /// <summary>
        /// Message box headline.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets the Icon associated to the MessageBoxIcon type passed into the constructor.
        /// </summary>
        public override System.Drawing.Bitmap IconBitmap
        {
            get
            {
                // Small window icon; unlike Image, None still gets the 16-pixel alert icon, and
                // values not listed return the 32-pixel alert icon.
                switch (_icon)
                {
                    case MessageBoxIcon.None:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Hand:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Question:
                        return Images.icon_16_question;

                    case MessageBoxIcon.Exclamation:
                        return Images.icon_16_alert;

                    case MessageBoxIcon.Asterisk:
                        return Images.icon_16_info;

                    default:
                        return Images.icon_32_alert;
                }
            }
        }

        /// <summary>
        /// Big image to be present on the left of the message text.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public System.Drawing.Image Image { get; private set; }

        /// <summary>
        /// Large text.
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Shows the info view of <see cref="InfoViewModel"/>.
        /// </summary>
        public ICommand InfoCommand { get; private set; }

        public GarvanexSimpleInfoViewModel InfoViewModel
        {
            get
            {
                return _infoViewModel;
            }
            set
            {
                _infoViewModel = value;
                // CanExecuteInfoCommand reads this value, so commands are notified after every
                // assignment.
                NotifyCommands();
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IsBypassAllowed
        {
            get
            {
                // Whitespace-only ids count as no id, so "  " disables the bypass even though Id
                // returns it unchanged.
                return !string.IsNullOrWhiteSpace(_id);
            }
        }

        public bool IsNeverAskAgainChecked
        {
            get
            {
                return _isNeverAskAgainChecked;
            }
            set
            {
                SetProperty2(ref _isNeverAskAgainChecked, value, "IsNeverAskAgainChecked");
            }
        }

        /// <summary>
        /// Gets the message box mode. This can be <see cref="MessageBoxMode.None"/> or 
        /// <see cref="MessageBoxMode.Warning"/>.
        /// </summary>
        public MessageBoxMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                SetProperty2(ref _mode, value, "Mode");
            }
        }

        #endregion public properties

        #region IDialogViewModel implementation

        /// <summary>
        /// Gets the dialog result. Only if this property is different to <see cref="DialogResult.None"/> the dialog result
        /// is set and the dialog can be closed.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public DialogResult DialogResult { get; set; }

        #endregion IDialogViewModel implementation

        #region IDefaultDialogResultProvider implementation

        /// <summary>
        /// Gets an identifier to skip the dialog. This is null, if the skip functionality is not supported.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// <see cref="IDefaultDialogResultProvider"/>
        /// </summary>
        public bool IsBypass
        {
            get
            {
                // All three must hold. With a non-blank id, the box checked and a YesNo box, Yes
                // gives true and No gives false because only Yes is bypassable.
                return IsBypassAllowed && IsNeverAskAgainChecked && _bypassableDialogResults.Contains(DialogResult);
            }
        }

        /// <summary>
        /// <see cref="IDefaultDialogResultProvider"/>
        /// </summary>
        public bool Apply(DialogResult dialogResult)
        {
            // Reset first so a rejected result leaves IsBypassed false.
            IsBypassed = false;

            // Non-bypassable results return false and leave DialogResult and the checkbox
            // untouched, e.g. No on a YesNo box or any result on RetryCancel.
            if (!_bypassableDialogResults.Contains(dialogResult))
            {
                return false;
            }

            // An accepted result becomes the dialog result and is marked as never-ask-again, which
            // makes IsBypass true whenever the id is non-blank.
            DialogResult = dialogResult;
            IsNeverAskAgainChecked = true;
            IsBypassed = true;

            return true;
        }

        public bool IsBypassed { get; private set; }

        #endregion IDefaultDialogResultProvider implementation

        #region private methods

        private bool CanExecuteCommand(object parameter)
        {
            // The command parameter is expected to be an int button index; it is unboxed directly.
            int buttonIndex = (int)parameter;
            return _dialogResults.Count > buttonIndex;
        }

        private bool CanExecuteInfoCommand()
        {
            return InfoViewModel != null;
        }

        private void ExecuteCommand(object parameter)
        {
            int buttonIndex = (int)parameter;
            // Maps the pressed position to its result, e.g. index 2 on YesNoCancel gives Cancel,
            // then closes the dialog.
            DialogResult = _dialogResults[buttonIndex];
            Close(true);
        }

        private void ExecuteInfoCommand()
        {
            // Shows the info content as its own dialog, centered on the parent.
            GarvanexSimpleInfoView simpleInfoView = new GarvanexSimpleInfoView
                                               {
                                                   ViewModel = InfoViewModel
                                               };

            DialogUtils.ShowDialogView(simpleInfoView, new DialogOptions(formStartPosition: FormStartPosition.CenterParent));
        }

        private DialogResult GetDialogResult(int buttonIndex)
        {
            // Negative or too-large indexes yield None instead of throwing, which covers a cancel
            // index of -1.
            if (buttonIndex < 0 || _dialogResults.Count <= buttonIndex)
            {
                return DialogResult.None;
            }

            return _dialogResults[buttonIndex];
        }

        private string GetDialogResultDisplayName(DialogResult dialogResult)
        {
            string displayName;
            // A caller-supplied caption wins; otherwise the localized resource text is used, and
            // results without a case (such as None) get an empty string.
            if (_buttonCaptions != null && _buttonCaptions.TryGetValue(dialogResult, out displayName))
            {
                return displayName;
            }

            switch (dialogResult)
            {
                case DialogResult.OK:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_OK;

                case DialogResult.Cancel:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel;

                case DialogResult.Abort:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Abort;

                case DialogResult.Retry:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Retry;

                case DialogResult.Ignore:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Ignore;

                case DialogResult.Yes:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes;

                case DialogResult.No:
                    return Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No;
            }

            return string.Empty;
        }

        #endregion private methods

        #region MessageBoxMode

        public enum MessageBoxMode
        {
            /// <summary>
            /// Standard behaviour
            /// </summary>
            None = 0,

            /// <summary>
            /// Extra colors and behaviours (label colors, border color etc.) for specific
            /// warnings
            /// </summary>
            Warning = 1,
        }

        #endregion MessageBoxMode
    }
}
