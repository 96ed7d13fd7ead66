/*
 * Raises FirstPaint on the first paint after each window handle is created. The Paint hook is
 * attached only once the handle exists, and it is removed after it fires.
 */
using System;
using System.Windows.Forms;

namespace Garvanex.Controls.UserControls
{
	public class CustomDrawControl : Control
	{
		public CustomDrawControl()
		{
			SetStyle(ControlStyles.Opaque, true);
			UpdateStyles();

			HandleCreated += CustomDrawControl_HandleCreated;
		}

		private void CustomDrawControl_HandleCreated(object sender, EventArgs e)
		{
			Paint += CustomDrawControl_Paint;
		}

		private void CustomDrawControl_Paint(object sender, PaintEventArgs e)
		{
			OnFirstPaint();
			// Unsubscribing here keeps later repaints from raising FirstPaint again, but a
			// recreated handle attaches the hook anew.
			Paint -= CustomDrawControl_Paint;
		}
		
		public event EventHandler FirstPaint;
		protected virtual void OnFirstPaint()
		{
			EventHandler handler = FirstPaint;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
