using System;

namespace Garvanex.Infrastructure.Annotations
{
	/// <summary>
	/// Marks a method that raises PropertyChanged for the property named by its argument.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
	{
	}
}
