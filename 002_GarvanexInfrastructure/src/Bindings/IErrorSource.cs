using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// An object that validates itself and reports the result.
	/// </summary>
	public interface IErrorSource
	{
		ValidationResult LastValidationResult { get; }

		/// <summary>
		/// The data objects whose properties the errors refer to.
		/// </summary>
		IEnumerable<DataObjectSource> GetDataObjectSources();

		event EventHandler Validated;

		event EventHandler ValidationError;
	}
}
