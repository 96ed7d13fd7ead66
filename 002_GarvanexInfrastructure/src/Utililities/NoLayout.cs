using System;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Suspends the layout of a control while alive; disposing resumes it, performing the pending
	/// layout when <c>performLayout</c> was true.
	/// </summary>
	public class NoLayout : IDisposable
	{
		private Control _control;
		private readonly bool _performLayout;

		public NoLayout(Control control, bool performLayout)
		{
			_control = control;
			_performLayout = performLayout;
			_control.SuspendLayout();
		}

		public void Dispose()
		{
			if (_control == null)
				return;
			_control.ResumeLayout(_performLayout);
			_control = null;
		}
	}
}
