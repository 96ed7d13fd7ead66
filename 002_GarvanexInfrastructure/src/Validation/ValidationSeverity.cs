namespace Garvanex.Infrastructure.Validation
{
	/// <summary>
	/// How serious a validation error is. Error and Critical make a result invalid; Warning and
	/// Information only inform.
	/// </summary>
	public enum ValidationSeverity
	{
		Error,
		Critical,
		Warning,
		Information,
	}
}
