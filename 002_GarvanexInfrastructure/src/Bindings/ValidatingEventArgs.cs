using System;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Provides information about validating event handler
	/// </summary>
	public class ValidatingEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the error source.
		/// </summary>
		/// <value>
		/// The error source.
		/// </value>
		public IErrorSource ErrorSource { get; private set; }
		/// <summary>
		/// Gets the validation result.
		/// </summary>
		/// <value>
		/// The validation result.
		/// </value>
		public ValidationResult ValidationResult { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidatingEventArgs"/> class.
		/// </summary>
		/// <param name="errorSource">The error source.</param>
		/// <param name="validationResult">The validation result.</param>
		public ValidatingEventArgs(IErrorSource errorSource, ValidationResult validationResult)
		{
			// Both values are set only here and have private setters, so handlers can read but not
			// replace them; neither is checked for null.
			ErrorSource = errorSource;
			ValidationResult = validationResult;
		}
	}
}
