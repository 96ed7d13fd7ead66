/*
 * Panel that shows one child at a time, chosen through SelectedIndex or SelectedControl. A custom
 * control collection docks every added child to fill the panel and hides it, and it keeps the
 * selection on the same control across removals and reordering. Showing the selected child and
 * hiding the others waits until the handle exists, so a selection made earlier is applied from
 * HandleCreated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Controls.Layouts
{
	public class SingleControlPanel : Panel
	{
		/// <summary>
		/// -1 means nothing is selected; any other value is an index into Controls.
		/// </summary>
		private int _selectedIndex = -1;
		private System.ComponentModel.IContainer components;

		public SingleControlPanel()
		{
			InitializeComponent();
			HandleCreated += SingleControlPanel_HandleCreated;
		}

		public new ControlCollection Controls
		{
			get { return (ControlCollection) base.Controls; }
		}

		public Control SelectedControl
		{
			get { return _selectedIndex == -1 ? null : Controls[_selectedIndex]; }
			set
			{
				// A control that is not in the collection gives IndexOf -1, which clears the
				// selection.
				var index = value == null ? -1 : Controls.IndexOf(value);
				if (_selectedIndex == index)
					return;

				_selectedIndex = index;
				UpdateSelectedControl();
			}
		}

		[DefaultValue(-1)]
		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				// Out-of-range values, e.g. 3 with three children, become -1 instead of throwing.
				if (value < 0 || Controls.Count < value + 1)
					value = -1;

				if (_selectedIndex == value)
					return;

				_selectedIndex = value;
				UpdateSelectedControl();
			}
		}

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new ControlCollection(this);
		}

		private void UpdateSelectedControl()
		{
			if (!IsHandleCreated)
				return;

			if (_selectedIndex != -1)
			{
				var selectedControl = Controls[_selectedIndex];
				// An already visible selection is left as it is. Otherwise, inside the panel's
				// NoRedraw scope, its bounds are set to DisplayRectangle within a NoLayout scope,
				// and then it is invalidated and shown.
				if (!selectedControl.Visible)
				{
					using (this.NoRedraw())
					{
						using (selectedControl.NoLayout(true))
							selectedControl.Bounds = DisplayRectangle;

						selectedControl.Invalidate();
						selectedControl.Visible = true;
					}
				}
			}

			// The others are hidden after the new child is shown, so the new child is visible
			// before the old one disappears.
			for (int i = 0; i < Controls.Count; i++)
				if (i != _selectedIndex)
					Controls[i].Visible = false;
		}

		private void SingleControlPanel_HandleCreated(object sender, EventArgs e)
		{
			UpdateSelectedControl();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			Margin = new Padding(0);
			Name = "ViewCollection";
			Size = new Size(284, 162);

			this.ResumeLayout(false);
		}

		[ComVisible(false)]
		public class ControlCollection : Control.ControlCollection
		{
			private readonly SingleControlPanel _owner;

			public ControlCollection(SingleControlPanel owner) : base(owner)
			{
				_owner = owner;
			}

			public override void Add(Control control)
			{
				// New children start hidden and fill the panel; UpdateSelectedControl is what
				// shows the selected one.
				control.Visible = false;
				control.Dock = DockStyle.Fill;

				base.Add(control);

				// When the panel is sited in a container and the child has no site, the child is
				// added to that container too.
				if (_owner.Site != null && control.Site == null && _owner.Site.Container != null)
					_owner.Site.Container.Add(control);
			}

			public override void Remove(Control control)
			{
				// The selection is remembered by reference because removal shifts indices;
				// removing the selected control clears the selection.
				var selectedControl = _owner.SelectedControl;
				if (ReferenceEquals(selectedControl, control))
					selectedControl = null;

				base.Remove(control);

				_owner.SelectedControl = selectedControl;
			}

			public override void SetChildIndex(Control child, int newIndex)
			{
				// Reordering can change the selected control's index, so the control is reselected
				// by reference afterwards.
				var selectedControl = _owner.SelectedControl;
				base.SetChildIndex(child, newIndex);

				_owner.SelectedControl = selectedControl;
			}
		}
	}
}
