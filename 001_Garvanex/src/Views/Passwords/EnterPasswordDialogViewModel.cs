/*
 * Collects one password in a dialog and decides whether OK may close it. The constructor creates
 * the Pass submodel and the OK and Cancel commands, sets the caption and heading, and hooks the
 * Updating and Validated events. On each update, Description and Hint are merged into
 * Pass.Description for the view to show under the field. OK runs validation, where the Validated
 * handler can append an error from the caller-supplied ValidationFunc, and closes with true only
 * when validation passes. Cancel closes with false.
 */
using System;
using System.Drawing;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Properties;

namespace Garvanex.Views.Passwords
{
    /// <summary>
    /// Opens a dialog where password can be typed and validated.
    /// </summary>
    public class EnterPasswordDialogViewModel : DialogViewModel
    {
        #region Fields

        private string _description;
        private string _heading;
        private string _hint;

        #endregion

        #region Constructors

        public EnterPasswordDialogViewModel()
        {
            this.AssignSubmodel(x => x.Pass, new BaseProperty<string>(null));

            this.SetCommand(x => x.OkCommand, new HardCommand(ExecuteOkCommand));
			this.SetCommand(x => x.CancelCommand, new HardCommand(ExecuteCancelCommand));

            Validated += EnterPasswordDialogViewModel_Validated;
            Caption = Resources.PasswordDialogViewModel_Enter_password;
            // Heading copies the caption once here, so later caption changes do not reach it.
            Heading = Caption;

            Updating += EnterPasswordDialogViewModel_Updating;
        }

        #endregion

        #region Public properties

        public ICommand CancelCommand { get; private set; }

    	public string Description
    	{
			get { return _description; }
    		set { SetProperty2(ref _description, value, "Description"); }
    	}

    	public string Heading
		{
			get { return _heading; }
			set { SetProperty2(ref _heading, value, "Heading"); }
		}

        public string Hint
        {
            get { return _hint; }
            set { SetProperty2(ref _hint, value, "Hint"); }
        }

    	/// <summary>
    	/// Icon to be displayed in the password dialog.
    	/// </summary>
    	public override Bitmap IconBitmap
        {
            get { return Images.icon_32_key; }
        }

        public ICommand OkCommand { get; private set; }

		/// <summary>
		/// The format of the description of this property is defined by Description and Hint properties
		/// of the parenting dialog viewmodel.
		/// </summary>
		public BaseProperty<string> Pass { get; private set; }

		/// <summary>
		/// Optional caller check that runs after the built-in rules pass; a non-null return becomes
		/// a blocking error, and null means accept.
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
            // On failure the dialog stays open and the validation error is raised instead of
            // closing.
            if (!Validate())
            {
                RaiseValidationError();
                return;
            }

            Close(true);
        }

        #endregion

        #region Event handlers

    	private void EnterPasswordDialogViewModel_Updating(object sender, System.EventArgs e)
    	{
			// Example: Description "Enter key" with Hint null gives just "Enter key"; with both
			// set, the hint line, formatted through the resource, follows on a new line. Null
			// parts are dropped so no blank line appears.
			var descriptions = new []
                {
                    _description,
                    _hint != null ? string.Format(Resources.EnterPasswordDialogViewModel_Password_hint_format, _hint) : null,
                }
				.Where(x => x != null);
			var s = string.Join(System.Environment.NewLine, descriptions);

			// When both parts are null the join yields an empty string, which is turned into null
			// so the view hides the description line.
			if (string.IsNullOrEmpty(s))
			{
				s = null;
			}

			Pass.Description = s;
    	}

        private void EnterPasswordDialogViewModel_Validated(object sender, System.EventArgs e)
        {
            // The custom check runs only when earlier rules passed, and it adds one error for each
            // non-null message.
            if (IsValid)
            {
                if (ValidationFunc != null)
                {
                    var message = ValidationFunc();

                    if (message != null)
                    {
                        LastValidationResult.ValidationErrors.Add(new ValidationError { 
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
