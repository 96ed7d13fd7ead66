/*
 * Drives the Validator with rules made by the Rule helper; each rule ties a source object and a
 * property name to a check, a message and a severity. Validate runs the rules for one object, or
 * for one of its properties, and returns a ValidationResult holding one error per property. The
 * result can count its errors by severity or merge them into one error. The second test adds a
 * sourceless rule through IValidator and removes it again.
 */
using System;
using Garvanex.Infrastructure.Validation;
using Xunit;

namespace Garvanex.Tests
{
    public class ValidationTests
    {
        private class Customer
        {
            public string Name;
            public int Age;
        }

        /// <summary>
        /// Wraps a typed check in a ValidationRule. The rule's function casts its argument to
        /// Customer, so these rules can only run against Customer objects. The message is the same
        /// whatever the object.
        /// </summary>
        private static ValidationRule Rule(object source, string property, Func<Customer, bool> check, string message, ValidationSeverity severity)
        {
            return new ValidationRule
            {
                Source = source,
                PropertyName = property,
                ValidationFunction = o => check((Customer)o),
                MessageFunction = o => message,
                Severity = severity,
            };
        }

        [Fact]
        public void Validator_RunsTheRulesOfASourceAndGroupsBySeverity()
        {
            // Age 200 fails the warning rule (below 150) but passes the critical one (at least 0),
            // and the null Name fails the error rule. The rule whose source is another Customer is
            // not run.
            var customer = new Customer { Age = 200 };
            var validator = new Validator();
            validator.AddRule(Rule(customer, "Name", x => x.Name != null, "Name is required", ValidationSeverity.Error));
            validator.AddRule(Rule(customer, "Age", x => x.Age < 150, "Age looks wrong", ValidationSeverity.Warning));
            validator.AddRule(Rule(customer, "Age", x => x.Age >= 0, "Age below zero", ValidationSeverity.Critical));
            validator.AddRule(Rule(new Customer(), "Name", x => false, "other source", ValidationSeverity.Error));

            var result = validator.Validate(customer);
            Assert.False(result.IsValid);
            // Two errors result: Name at Error and Age at Warning. The counts therefore hold Error
            // and Warning once each and have no Critical key.
            Assert.Equal(2, result.ValidationErrors.Count);
            Assert.Equal("Name is required", result.GetError("Name").Message);
            Assert.Same(customer, result.GetError("Name").Source);
            Assert.Null(result.GetError("Other"));
            var counts = result.GetErrorCounts();
            Assert.Equal(1, counts[ValidationSeverity.Error]);
            Assert.Equal(1, counts[ValidationSeverity.Warning]);
            Assert.False(counts.ContainsKey(ValidationSeverity.Critical));

            // One property only; a warning alone leaves the result valid.
            var age = validator.Validate(customer, "Age");
            Assert.True(age.IsValid);
            Assert.Equal(ValidationSeverity.Warning, age.GetError("Age").Severity);

            // The most severe error of a property wins, and the combined error leads with it.
            customer.Age = -1;
            customer.Name = "Ann";
            validator.AddRule(Rule(customer, "Age", x => x.Age > 0, "Age must be positive", ValidationSeverity.Information));
            result = validator.Validate(customer);
            Assert.Equal(ValidationSeverity.Critical, result.GetError("Age").Severity);
            var combined = result.GetCombinedError();
            Assert.Equal(ValidationSeverity.Critical, combined.Severity);
            Assert.Equal("Age below zero" + Environment.NewLine + "Age must be positive", combined.Message);
            // A result with no errors gives no combined error.
            Assert.Null(new ValidationResult().GetCombinedError());
        }

        [Fact]
        public void Validator_SharedRulesAndLateErrors()
        {
            IValidator shared;
            var validator = new Validator();
            // The source is null, so the rule is not tied to any one object.
            var rule = Rule(null, "Name", x => !string.IsNullOrEmpty(x.Name), "Name is required", ValidationSeverity.Error);
            validator.AddRule(rule);
            shared = validator;

            // A rule without a source applies to every object validated.
            Assert.False(shared.Validate(new Customer()).IsValid);
            Assert.True(shared.Validate(new Customer { Name = "x" }).IsValid);

            // Errors added after validation count at once.
            var result = shared.Validate(new Customer { Name = "x" });
            result.ValidationErrors.Add(new ValidationError { Message = "late", Severity = ValidationSeverity.Error });
            Assert.False(result.IsValid);

            // RemoveRule reports whether the rule was present: true the first time and false once
            // it is gone. With no rules left, an empty Customer passes.
            Assert.True(validator.RemoveRule(rule));
            Assert.False(validator.RemoveRule(rule));
            Assert.True(shared.Validate(new Customer()).IsValid);
        }
    }
}
