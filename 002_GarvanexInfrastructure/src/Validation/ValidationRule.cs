using System;

namespace Garvanex.Infrastructure.Validation
{
	/// <summary>
	/// A check of one property of a source. The functions get the validated object; the rule
	/// fails when <see cref="ValidationFunction"/> returns false, and its message comes from
	/// <see cref="MessageFunction"/>. A rule with no <see cref="Source"/> applies to any object.
	/// </summary>
	public class ValidationRule
	{
		public object Source { get; set; }

		public string PropertyName { get; set; }

		public Func<object, bool> ValidationFunction { get; set; }

		public Func<object, string> MessageFunction { get; set; }

		public ValidationSeverity Severity { get; set; }
	}
}
