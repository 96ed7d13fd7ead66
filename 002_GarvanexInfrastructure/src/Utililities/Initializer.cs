using System;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Calls BeginInit on creation and EndInit on dispose.
	/// </summary>
	public class Initializer : IDisposable
	{
		private ISupportInitialize _target;

		public Initializer(ISupportInitialize target)
		{
			_target = target;
			_target.BeginInit();
		}

		public void Dispose()
		{
			if (_target == null)
				return;
			_target.EndInit();
			_target = null;
		}
	}
}
