namespace Garvanex.Infrastructure.Validation
{
	/// <summary>
	/// One failed rule: the object and property it concerns, its message and severity.
	/// </summary>
	public class ValidationError
	{
		public object Source { get; set; }

		public string PropertyName { get; set; }

		public string Message { get; set; }

		public ValidationSeverity Severity { get; set; }
	}
}
