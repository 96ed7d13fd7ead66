/*
 * Collects a new password, typed twice, in a dialog that also has an existing-password field, a
 * description and a hint. The constructor creates five string submodels and the OK and Cancel
 * commands, adds a rule on Pass2 that requires both entries to match, and hooks validation and the
 * ExistingPass change handler. The caption switches between set and change wording depending on
 * whether ExistingPass applies. OK validates, letting the Validated handler add an error from
 * ValidationFunc, and closes with true only when everything passes; Cancel closes with false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Properties;

namespace Garvanex.Views.Passwords
{
    /// <summary>
    /// Opens a dialog where new password can be typed and validated.
    /// </summary>
    public class SetPasswordDialogViewModel : DialogViewModel
    {
        #region Fields

        private string _heading;

        #endregion

        #region Constructors

        public SetPasswordDialogViewModel()
        {
            this.AssignSubmodel(x => x.Description, new BaseProperty<string>(null));
            this.AssignSubmodel(x => x.ExistingPass, new BaseProperty<string>(null));
            this.AssignSubmodel(x => x.Pass1, new BaseProperty<string>(null));
            this.AssignSubmodel(x => x.Pass2, new BaseProperty<string>(null));
            this.AssignSubmodel(x => x.Hint, new BaseProperty<string>(null));

            this.SetCommand(x => x.OkCommand, new HardCommand(ExecuteOkCommand));
			this.SetCommand(x => x.CancelCommand, new HardCommand(ExecuteCancelCommand));

            Caption = Resources.PasswordDialogViewModel_Set_password;
            // Heading takes the set-password caption once; the later caption switch in the
            // ExistingPass handler does not update it.
            Heading = Caption;

            // The rule is attached to Pass2, the confirmation field. Both entries are read through
            // GetValue with the same fallback and compared with Equals, which is an exact,
            // case-sensitive string comparison. Example: "abc" and "abd" fail with the mismatch
            // message.
            Pass2
                .AddValidationRule(() => Pass2.Value, () => this,
                    x => Equals(x.Pass1.GetValue(""), x.Pass2.GetValue("")),
                    x => Resources.PasswordDialogViewModel_Passwords_do_not_match);

            Validated += SetPasswordDialogViewModel_Validated;

            ExistingPass.PropertyChanged += ExistingPass_PropertyChanged;
            // Calling the handler directly once makes the caption match ExistingPass's initial
            // state before any change event arrives.
            ExistingPass_PropertyChanged(ExistingPass, new PropertyChangedEventArgs(""));
        }

        #endregion

        #region Public properties

        public ICommand CancelCommand { get; private set; }

    	public BaseProperty<string> Description { get; private set; }

		public BaseProperty<string> ExistingPass { get; private set; }

		public string Heading
		{
			get { return _heading; }
			set { SetProperty2(ref _heading, value, "Heading"); }
		}

        public BaseProperty<string> Hint { get; private set; }

    	/// <summary>
    	/// Icon to be displayed in the password dialog.
    	/// </summary>
    	public override Bitmap IconBitmap
        {
            get { return Images.icon_32_key; }
        }

        public ICommand OkCommand { get; private set; }
        public BaseProperty<string> Pass1 { get; private set; }
        public BaseProperty<string> Pass2 { get; private set; }

        /// <summary>
        /// Optional extra check that runs after the built-in rules, including the match rule, pass;
        /// a non-null return becomes a blocking error.
        /// </summary>
        public Func<string> ValidationFunc { get; set; }

        #endregion

        #region Protected members

        protected virtual void ExecuteCancelCommand()
        {
            Close(false);
        }

        protected virtual void ExecuteOkCommand()
        {
            // If validation fails, the dialog stays open and the error is raised.
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            Close(true);
        }
        #endregion

        #region Event handlers (SetPasswordDialogViewModel)

        void ExistingPass_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: when the caller makes ExistingPass applicable, the caption uses the
            // change-password text; otherwise it uses the set-password text.
            Caption = ExistingPass.IsApplicable
                ? Resources.PasswordDialogViewModel_Change_password
                : Resources.PasswordDialogViewModel_Set_password;
        }

        private void SetPasswordDialogViewModel_Validated(object sender, System.EventArgs e)
        {
            // Skipping the custom check when the rules already failed keeps ValidationFunc from
            // running on mismatched entries.
            if (IsValid)
            {
                if (ValidationFunc != null)
                {
                    var message = ValidationFunc();

                    if (message != null)
                    {
                        LastValidationResult.ValidationErrors.Add(new ValidationError
                        {
                            Message = message,
                            Source = this,
                            Severity = ValidationSeverity.Error,
                        });
                    }
                }
            }
        }

        #endregion
	}
}
