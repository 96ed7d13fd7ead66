using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Base of the bindings a <see cref="ComponentBindings"/> registers; they are grouped by
	/// <see cref="Target"/> and released through <see cref="Dispose"/>.
	/// </summary>
	public abstract class BindingBase : IDisposable
	{
		protected BindingBase(object target)
		{
			Target = target;
		}

		/// <summary>
		/// Gets the object the binding acts on.
		/// </summary>
		public object Target { get; private set; }

		private bool _isDisposed;

		/// <summary>
		/// Releases the binding once; a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_isDisposed)
				return;
			OnDisposing();
			_isDisposed = true;
		}

		/// <summary>
		/// Detaches whatever the binding attached.
		/// </summary>
		protected virtual void OnDisposing()
		{
		}
	}
}
