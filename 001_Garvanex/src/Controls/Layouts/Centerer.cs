/*
 * Keeps an assigned control centred in whatever parent it currently has. Assigning Control hooks
 * that control's ParentChanged event, and each parent change moves the Layout handler from the old
 * parent to the new one and recentres the control. Disposing the component clears Control, which
 * detaches both handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Controls.Layouts
{
	public class Centerer : Component
	{
		private Control _control;
		private Control _parent;

		public Centerer()
		{
			Disposed += Centerer_Disposed;
		}

		public Control Control
		{
			get { return _control; }
			set { SetControl(value); }
		}

		private void _control_ParentChanged(object sender, EventArgs e)
		{
			UpdateParent();
		}

		private void _parent_Layout(object sender, LayoutEventArgs e)
		{
			Layout();
		}

		private void Centerer_Disposed(object sender, EventArgs e)
		{
			Control = null;
		}

		private void Layout()
		{
			if (_parent == null)
				return;

			// Uses the parent's outer size, e.g. a parent 300 wide and a child 100 wide give X =
			// 100.
			Control.Location = new Point((_parent.Width - Control.Width)/2, (_parent.Height - Control.Height)/2);
		}

		private void SetControl(Control control)
		{
			if (ReferenceEquals(_control, control))
				return;

			if (_control != null)
				_control.ParentChanged -= _control_ParentChanged;

			_control = control;

			if (_control != null)
				_control.ParentChanged += _control_ParentChanged;

			UpdateParent();
		}

		private void UpdateParent()
		{
			if (_parent != null)
				_parent.Layout -= _parent_Layout;

			_parent = _control?.Parent;

			if (_parent != null)
				_parent.Layout += _parent_Layout;

			Layout();
		}
	}
}
