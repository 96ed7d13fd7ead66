using System;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Suspends the updates of a target while alive; disposing resumes them, running the update
	/// when <c>update</c> was true.
	/// </summary>
	public class Updater : IDisposable
	{
		private ISupportUpdate _target;
		private readonly bool _update;

		public Updater(ISupportUpdate target, bool update)
		{
			_target = target;
			_update = update;
			_target.SuspendUpdates();
		}

		public void Dispose()
		{
			if (_target == null)
				return;
			_target.ResumeUpdates(_update);
			_target = null;
		}
	}
}
