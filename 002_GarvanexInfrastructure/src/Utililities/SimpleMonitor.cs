using System;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Re-entrant busy flag: <see cref="Use"/> enters and the returned object exits when disposed.
	/// Locked is raised when the first use starts, Released when the outermost use ends.
	/// </summary>
	public class SimpleMonitor
	{
		private int _busyCount;

		public event EventHandler Locked;

		public event EventHandler Released;

		public bool IsBusy
		{
			get { return _busyCount > 0; }
		}

		public IDisposable Use()
		{
			Enter();
			return new Token(this);
		}

		public virtual void Enter()
		{
			if (++_busyCount == 1)
				OnLocked();
		}

		public virtual void Exit()
		{
			if (--_busyCount == 0)
				OnReleased();
		}

		protected void OnLocked()
		{
			var handler = Locked;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		protected void OnReleased()
		{
			var handler = Released;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private sealed class Token : IDisposable
		{
			private SimpleMonitor _monitor;

			public Token(SimpleMonitor monitor)
			{
				_monitor = monitor;
			}

			public void Dispose()
			{
				if (_monitor == null)
					return;
				_monitor.Exit();
				_monitor = null;
			}
		}
	}
}
