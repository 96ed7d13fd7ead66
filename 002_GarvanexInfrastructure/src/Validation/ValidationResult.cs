using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Validation
{
	/// <summary>
	/// The errors one validation found. Errors may still be added afterwards; the members below
	/// always reflect the current list.
	/// </summary>
	public class ValidationResult
	{
		public ValidationResult()
		{
			ValidationErrors = new List<ValidationError>();
		}

		public ICollection<ValidationError> ValidationErrors { get; private set; }

		/// <summary>
		/// True when no error has Error or Critical severity.
		/// </summary>
		public bool IsValid
		{
			get { return !ValidationErrors.Any(x => IsBlocking(x.Severity)); }
		}

		/// <summary>
		/// The most severe error of a property (Critical, Error, Warning, Information; the first
		/// added among equals); null when the property has none.
		/// </summary>
		public ValidationError GetError(string propertyName)
		{
			return ValidationErrors.Where(x => x.PropertyName == propertyName)
				.OrderByDescending(x => Rank(x.Severity))
				.FirstOrDefault();
		}

		/// <summary>
		/// All errors as one: the highest severity and the messages one per line, most severe
		/// first; null when there is no error.
		/// </summary>
		public ValidationError GetCombinedError()
		{
			var errors = ValidationErrors.OrderByDescending(x => Rank(x.Severity)).ToList();
			if (errors.Count == 0)
				return null;
			return new ValidationError
			{
				Severity = errors[0].Severity,
				Message = string.Join(Environment.NewLine, errors.Select(x => x.Message)),
			};
		}

		/// <summary>
		/// The number of errors of each severity that occurs.
		/// </summary>
		public Dictionary<ValidationSeverity, int> GetErrorCounts()
		{
			return ValidationErrors.GroupBy(x => x.Severity).ToDictionary(x => x.Key, x => x.Count());
		}

		private static bool IsBlocking(ValidationSeverity severity)
		{
			return severity == ValidationSeverity.Error || severity == ValidationSeverity.Critical;
		}

		private static int Rank(ValidationSeverity severity)
		{
			switch (severity)
			{
				case ValidationSeverity.Critical:
					return 3;
				case ValidationSeverity.Error:
					return 2;
				case ValidationSeverity.Warning:
					return 1;
				default:
					return 0;
			}
		}
	}
}
