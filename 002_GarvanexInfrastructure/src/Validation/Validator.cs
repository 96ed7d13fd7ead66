using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Validation
{
	/// <summary>
	/// Holds validation rules and runs those that apply to a source, in the order they were added.
	/// </summary>
	public class Validator : IValidator
	{
		private readonly List<ValidationRule> _rules = new List<ValidationRule>();

		public void AddRule(ValidationRule rule)
		{
			_rules.Add(rule);
		}

		/// <summary>
		/// Returns false when the rule was not registered.
		/// </summary>
		public bool RemoveRule(ValidationRule rule)
		{
			return _rules.Remove(rule);
		}

		public ValidationResult Validate(object source)
		{
			return Validate(source, _rules.Where(x => AppliesTo(x, source)));
		}

		public ValidationResult Validate(object source, string propertyName)
		{
			return Validate(source, _rules.Where(x => AppliesTo(x, source) && x.PropertyName == propertyName));
		}

		private static bool AppliesTo(ValidationRule rule, object source)
		{
			return rule.Source == null || ReferenceEquals(rule.Source, source);
		}

		private static ValidationResult Validate(object source, IEnumerable<ValidationRule> rules)
		{
			var result = new ValidationResult();
			foreach (var rule in rules.ToList())
			{
				if (rule.ValidationFunction(source))
					continue;
				result.ValidationErrors.Add(new ValidationError
				{
					Source = source,
					PropertyName = rule.PropertyName,
					Message = rule.MessageFunction != null ? rule.MessageFunction(source) : null,
					Severity = rule.Severity,
				});
			}

			return result;
		}
	}
}
