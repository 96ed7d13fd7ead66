/*
 * A bindable property that validates on update and recomputes its editability on every update.
 * Editability depends on whether the property is initialized, whether it applies, and whether a
 * subclass reports selectable options.
 */
using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.PropertiesView
{
    public class Property : BaseProperty
    {
        #region Constructors

        public Property(object @default)
            : base(@default)
        {
            Validation = ValidationType.ValidateOnUpdate;
            Updating += Property_Updating;
        }

        #endregion

        #region Public properties

        public bool IsInitialized { get; set; }

        #endregion

        #region Public members

        public void ResetOptions()
        {
            IsInitialized = false;
            IsApplicable = false;

			OnResetOptions();
		}

		protected virtual bool GetHasOptions()
		{
			return true;
		}

		protected virtual void OnResetOptions()
		{ }

		#endregion

		#region Event handlers

		private void Property_Updating(object sender, EventArgs e)
		{
			// Example: an initialized, applicable property with no options stays editable only
			// while it is invalid, so a bad value can still be corrected.
			IsEditable = IsInitialized && IsApplicable && (GetHasOptions() || !IsValid);
		}

		#endregion
    }
}
