/*
 * Gives a grid item its validation hooks: it reports per-property and whole-item errors into
 * DevExpress ErrorInfo objects and stores the last result of Validate. All of these checks run
 * through an optional validator; with none given, no errors are reported and the item counts as
 * valid.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Garvanex.Views.Grids
{
    public class ValidatableGridItem : CommandViewModel, IValidatableGridItem
    {
        private readonly IValidator _validator;


        protected ValidatableGridItem(IValidator validator = null)
        {
            _validator = validator;
        }

		protected IValidator Validator
		{
			get { return _validator; }
		}

		public virtual void GetPropertyError(string propertyName, ErrorInfo info)
        {
            // Without a validator, info is left as it was passed in.
            if (_validator == null)
            {
                return;
            }

            ValidationError e = _validator.Validate(this, propertyName).GetError(propertyName);
            // When the property has no error, info is not touched, unlike in GetError, which
            // clears it.
            if (e != null)
            {
                info.ErrorText = e.Message;
                info.ErrorType = (e.Severity).ToErrorType();
            }
        }

		public virtual void GetError(ErrorInfo info)
        {
            if (_validator != null)
            {
                var validationResult = _validator.Validate(this);
                var error = validationResult.GetCombinedError();
                // A null combined error means no errors, so any earlier error in info is cleared.
                if (error == null)
                {
                    info.ErrorType = ErrorType.None;
                    info.ErrorText = "";
                    return;
                }
                info.ErrorType = error.Severity.ToErrorType();
                info.ErrorText = error.Message;                
            }
            else
            {
                info.ErrorType = ErrorType.None;
                info.ErrorText = "";
            }
        }


		public virtual bool Validate()
        {
            // Without a validator, ValidationResult becomes null and the item counts as valid.
            ValidationResult = _validator?.Validate(this);
	        return ValidationResult?.IsValid ?? true;
        }

		public ValidationResult ValidationResult { get; private set; }
	}
}
