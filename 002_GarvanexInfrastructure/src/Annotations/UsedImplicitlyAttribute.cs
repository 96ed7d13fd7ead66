using System;

namespace Garvanex.Infrastructure.Annotations
{
	/// <summary>
	/// Marks a symbol used by reflection or data binding, so it is not reported as unused.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
	}
}
