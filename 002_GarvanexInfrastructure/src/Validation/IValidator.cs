namespace Garvanex.Infrastructure.Validation
{
	public interface IValidator
	{
		/// <summary>
		/// Runs every rule that applies to <paramref name="source"/>.
		/// </summary>
		ValidationResult Validate(object source);

		/// <summary>
		/// Runs the rules of one property of <paramref name="source"/>.
		/// </summary>
		ValidationResult Validate(object source, string propertyName);
	}
}
