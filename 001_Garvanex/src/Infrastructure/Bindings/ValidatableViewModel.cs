namespace Garvanex.Infrastructure.Bindings
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Linq.Expressions;
	using Garvanex.Infrastructure.Utililities;
	using Garvanex.Infrastructure.Utililities.Controls;
	using Garvanex.Infrastructure.Validation;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.DXErrorProvider;

	/// <summary>
	/// Provides a base implementation for a <see cref="CommandViewModel"/> that can also participate in field validation.
	/// </summary>
	public abstract class ValidatableViewModel : CommandViewModel, IDXDataErrorInfo, IErrorSource
	{
		/// <summary>
		/// Mapping of property names to display names.
		/// </summary>
		private IDictionary<string, string> _fieldNames;

		private readonly Validator _validator = new Validator();

		/// <summary>
		/// Defaults reuse the last validation result and revalidate on every state change;
		/// validation on update is off until a subclass or caller adds ValidateOnUpdate.
		/// </summary>
		public ValidatableViewModel()
		{
			Updating += ValidatableViewModel_Updating;
			StateChanged += ValidatableViewModel_StateChanged;

			Validation = ValidationType.Cached | ValidationType.ValidateOnStateChanged;
		}

		/// <summary>
		/// Gets or sets the mapping of property names to display names.
		/// </summary>
		public IDictionary<string, string> FieldNames
		{
			// Created on first read, so the getter never returns null; assigning null just makes
			// the next read create an empty map.
			get { return _fieldNames ?? (_fieldNames = new Dictionary<string, string>()); }
			set { _fieldNames = value; }
		}

		public string GetFieldDisplayName(string property)
		{
			// A null lookup result falls back to the raw property name.
			return FieldNames.GetValueOrDefault(property) ?? property;
		}

		/// <summary>
		/// Gets the value indicating whether this view model is valid.
		/// </summary>
		/// <value><c>true</c> if the view model is valid.; otherwise, <c>false</c>.</value>
		public bool IsValid { get; protected set; }

		/// <summary>
		/// Gets or sets the <see cref="ValidationType"/> enumeration flags that indicates when validation is performed.
		/// </summary>
		public ValidationType Validation { get; set; }

		protected Validator Validator
		{
			get { return _validator; }
		}

		/// <summary>
		/// Gets whole error information.
		/// </summary>
		/// <param name="info"></param>
		public virtual void GetError(ErrorInfo info)
		{
			// nothing to do...
		}

		/// <summary>
		/// Gets property error information.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="info"></param>
		public virtual void GetPropertyError(string propertyName, ErrorInfo info)
		{
			// With Cached set, the whole model and its children are validated only on the first
			// request; without it, every property query revalidates everything.
			if (!Validation.HasFlag(ValidationType.Cached) || LastValidationResult == null)
			{
				Validate();
			}

			if (LastValidationResult == null)
			{
				return;
			}

			// Leaving info untouched tells the editor the property has no error.
			var error = LastValidationResult.GetError(propertyName);

			if (error != null)
			{
				info.ErrorText = error.Message;
				info.ErrorType = error.Severity.ToErrorType();
			}
		}

		/// <summary>
		/// Occurs when the validated.
		/// </summary>
		public event EventHandler Validated;

		/// <summary>
		/// Occurs when there was a validation error..
		/// </summary>
		public event EventHandler ValidationError;

		/// <summary>
		/// Gets the last validation result.
		/// </summary>
		public ValidationResult LastValidationResult { get; protected set; }

		/// <summary>
		/// Depth first: this model, then for each validatable child a source keyed by the child's
		/// key on this model, followed by that child's own sources. Children that are not
		/// ValidatableViewModel are skipped along with their descendants.
		/// </summary>
		public virtual IEnumerable<DataObjectSource> GetDataObjectSources()
		{
			yield return new DataObjectSource(this);

			foreach (var kvp in Children)
			{
				var validatableViewModel = kvp.Value as ValidatableViewModel;
				if (validatableViewModel != null)
				{
					yield return new DataObjectSource(this, kvp.Key);

					foreach (DataObjectSource dataObjectSource in validatableViewModel.GetDataObjectSources())
					{
						yield return dataObjectSource;
					}

				}
			}
		}

		/// <summary>
		/// The empty property name ties the rule to the model as a whole rather than to one field.
		/// </summary>
		[Localizable(false)]
		public ValidationRule AddValidationRule<TObject>(Func<TObject> objectAccessor, Func<TObject, bool> validationFunction, Func<TObject, string> messageFunction, ValidationSeverity severity = ValidationSeverity.Error)
		{
			// The accessor is evaluated at validation time, so the rule sees the current object;
			// the argument the validator passes in is ignored.
			var rule = new ValidationRule
			{
				Source = this,
				PropertyName = "",
				ValidationFunction = o => validationFunction(objectAccessor()),
				MessageFunction = o => messageFunction(objectAccessor()),
				Severity = severity,
			};

			_validator.AddRule(rule);

			return rule;
		}

		[Localizable(false)]
		public ValidationRule AddValidationRule<TObject, TProperty>(Expression<Func<TProperty>> selectorExpression, Func<TObject> objectAccessor, Func<TObject, bool> validationFunction, Func<TObject, string> messageFunction, ValidationSeverity severity = ValidationSeverity.Error)
		{
			var rule = new ValidationRule
			{
				Source = this,
				PropertyName = ReflectionHelpers.GetPropertyName(selectorExpression),
				ValidationFunction = o => validationFunction(objectAccessor()),
				MessageFunction = o => messageFunction(objectAccessor()),
				Severity = severity,
			};

			_validator.AddRule(rule);

			return rule;
		}

		[Localizable(false)]
		public ValidationRule AddValidationRule<TObject, TProperty>(Expression<Func<TObject, TProperty>> selectorExpression, Expression<Func<TObject>> objectAccessorExpression, Func<TObject, bool> validationFunction, Func<TObject, string> messageFunction, ValidationSeverity severity = ValidationSeverity.Error)
		{
			// Compiled once at registration rather than on every validation.
			var objectAccessor = objectAccessorExpression.Compile();
			var rule = new ValidationRule
			{
				Source = this,
				PropertyName = ReflectionHelpers.GetPropertyPath(selectorExpression),
				ValidationFunction = o => validationFunction(objectAccessor()),
				MessageFunction = o => messageFunction(objectAccessor()),
				Severity = severity,
			};

			_validator.AddRule(rule);

			return rule;
		}

		[Localizable(false)]
		public ValidationRule AddValidationRule(string propertyName, Func<bool> validationFunction, Func<string> messageFunction, ValidationSeverity severity = ValidationSeverity.Error)
		{
			var rule = new ValidationRule
			{
				Source = this,
				PropertyName = propertyName,
				ValidationFunction = o => validationFunction(),
				MessageFunction = o => messageFunction(),
				Severity = severity,
			};

			_validator.AddRule(rule);

			return rule;
		}

		/// <summary>
		/// Throws when the rule is not registered, including a second removal of the same rule.
		/// </summary>
		[Localizable(false)]
		public void RemoveValidationRule(ValidationRule rule)
		{
			if (!_validator.RemoveRule(rule))
			{
				throw new InvalidOperationException("Validation rule does not exist in the list");
			}
		}

		/// <summary>
		/// Gets the name of the field that the specified property maps to.
		/// </summary>
		/// <remarks>
		/// This helper method returns the mapped field name.
		/// If the property name is not mapped the original property name will be returned.
		/// </remarks>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>The name of the field that the specified property maps to.</returns>
		public string GetFieldName(string propertyName)
		{
			// Unlike FieldNames, this does not create the map when none has been set.
			string mappedName;
			return _fieldNames != null && _fieldNames.TryGetValue(propertyName, out mappedName) ? mappedName : propertyName;
		}

		/// <summary>
		/// Raises the validation error event.
		/// </summary>
		public virtual void RaiseValidationError()
		{
			// IsValid reflects the last Validate call, so Validate must run first for this to
			// report current errors.
			if (IsValid)
				return;

			OnValidationError(new ValidatingEventArgs(this, LastValidationResult));
		}

		/// <summary>
		/// Validates the instance object data.
		/// </summary>
		/// <returns><c>true</c> if the instance object is valid; <c>false</c> otherwise.</returns>
		public virtual bool Validate()
		{
			// Order matters: placeholders are filled in before the result is published, so
			// Validated handlers see final messages and the IsValid of the rules just checked;
			// IsValid is read again after Validated, so errors those handlers add count.
			ValidationResult result = DoValidation(true);

			UpdateValidationMessages(result);

			LastValidationResult = result;

			IsValid = result.IsValid;

			OnValidated();

			IsValid = LastValidationResult != null && LastValidationResult.IsValid;

			return IsValid;
		}

		protected virtual ValidationResult DoValidation(bool force)
		{
			var validationResult = Validator.Validate(this);
			foreach (var t in Children)
			{
				var validatableViewModel = t.Value as ValidatableViewModel;
				if (validatableViewModel != null)
				{
					// The child runs a full Validate, so it updates its own result and raises its
					// own Validated event; its errors are then copied into this result, which
					// makes the parent's result cover the whole tree.
					validatableViewModel.Validate();

					if (validatableViewModel.LastValidationResult != null && validatableViewModel.LastValidationResult.ValidationErrors != null)
						foreach (var validationError in validatableViewModel.LastValidationResult.ValidationErrors)
							validationResult.ValidationErrors.Add(validationError);
				}
			}

			return validationResult;
		}

		/// <summary>
		/// Checks one property without touching LastValidationResult or IsValid and without raising
		/// any event.
		/// </summary>
		protected bool ValidateProperty(string propertyName)
		{
			var validationResult = Validator.Validate(this, propertyName);

			return validationResult.IsValid;
		}

		/// <summary>
		/// Raises the validated event.
		/// </summary>
		protected void OnValidated()
		{
			var handler = Validated;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void OnValidationError(ValidatingEventArgs e)
		{
			var handler = ValidationError;
			if (handler != null)
				handler(this, e);
		}

		private void UpdateValidationMessages(ValidationResult result)
		{
			// Only this model's errors; child errors already had their placeholders filled in by
			// the child's own Validate.
			foreach(var error in result.ValidationErrors.Where(x => x.Source == this))
			{
				// Example: "{FieldName} is required" on property "Name" mapped to "Customer name"
				// becomes "Customer name is required".
				error.Message = error.Message.Replace("{FieldName}", GetFieldName(error.PropertyName));
			}
		}

		/// <summary>
		/// Handles the ViewModel StateChanged event.
		/// </summary>
		private void ValidatableViewModel_StateChanged(object sender, EventArgs e)
		{
			// The flags are read when the event fires, so changing Validation after construction
			// takes effect at once.
			if (Validation.HasFlag(ValidationType.ValidateOnStateChanged))
				Validate();
		}

		/// <summary>
		/// Handles the ViewModel Updating event.
		/// </summary>
		private void ValidatableViewModel_Updating(object sender, EventArgs e)
		{
			if (Validation.HasFlag(ValidationType.ValidateOnUpdate))
				Validate();
		}
		
		/// <summary>
		/// Defines the flags for various forms of validation.
		/// </summary>
		[Flags]
		public enum ValidationType
		{
			/// <summary>
			/// No validation performed.
			/// </summary>
			None = 0,

			/// <summary>
			/// The last validation result is reused when property errors are requested.
			/// </summary>
			Cached = 1,

			/// <summary>
			/// Validation occurs on each update cycle.
			/// </summary>
			ValidateOnUpdate = 2,

			/// <summary>
			/// Validation occurs on each state change.
			/// </summary>
			ValidateOnStateChanged = 4,
		}
	}
}
