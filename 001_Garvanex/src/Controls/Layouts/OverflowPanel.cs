/*
 * Panel that stacks its visible children in one line, either left to right or top down, with a
 * configurable gap and no wrapping. A nested settings object owns a custom LayoutEngine; the panel
 * forwards FlowDirection and Distance to it, and setting either to a new value lays the panel out
 * again at once. Each layout pass records a preferred size, which GetPreferredSize returns
 * regardless of the proposed size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Layouts
{
	public class OverflowPanel : Panel
	{
		private readonly OverflowLayoutSettings _overflowLayoutSettings;

		public OverflowPanel()
		{
			_overflowLayoutSettings = new OverflowLayoutSettings(this);
		}

		public override LayoutEngine LayoutEngine
		{
			get { return _overflowLayoutSettings.Layout; }
		}

		public FlowDirection FlowDirection
		{
			get { return _overflowLayoutSettings.FlowDirection; }
			set { _overflowLayoutSettings.FlowDirection = value; }
		}

		public Point Distance
		{
			get { return _overflowLayoutSettings.Distance; }
			set { _overflowLayoutSettings.Distance = value; }
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			return _overflowLayoutSettings.PreferredSize;
		}

		private class OverflowLayoutSettings
		{
			private readonly OverflowLayoutEngine _layout;
			private readonly Control _parent;
			/// <summary>
			/// Gap between children: only X is used for LeftToRight and only Y for TopDown.
			/// </summary>
			private Point _distance;
			/// <summary>
			/// Starts as LeftToRight, the zero value of FlowDirection.
			/// </summary>
			private FlowDirection _flowDirection;

			public OverflowLayoutSettings(Control parent)
			{
				_parent = parent;
				_layout = new OverflowLayoutEngine(this);
			}

			public FlowDirection FlowDirection
			{
				get { return _flowDirection; }
				set
				{
					if (!PropertyChangedNotifier.SetField(ref _flowDirection, value))
						return;

					_layout.Layout(_parent, new LayoutEventArgs(_parent, String.Empty));
				}
			}

			public Point Distance
			{
				get { return _distance; }
				set
				{
					if (!PropertyChangedNotifier.SetField(ref _distance, value))
						return;

					_layout.Layout(_parent, new LayoutEventArgs(_parent, String.Empty));
				}
			}

			public LayoutEngine Layout
			{
				get { return _layout; }
			}

			public Size PreferredSize
			{
				get { return _layout.PreferredSize; }
			}

			private class OverflowLayoutEngine : LayoutEngine
			{
				private readonly OverflowLayoutSettings _settings;
				private Size _preferredSize;

				public OverflowLayoutEngine(OverflowLayoutSettings settings)
				{
					_settings = settings;
				}

				public Size PreferredSize
				{
					get { return _preferredSize; }
				}

				public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
				{
					var control = (Control) container;
					var displayRectangle = control.DisplayRectangle;
					// Running position for the next child, starting at the display rectangle's
					// location.
					var location = displayRectangle.Location;
					var localSize = new Size();

					foreach (Control c in control.Controls)
					{
						if (!c.Visible)
							continue;

						// The child is placed before it is auto-sized, so its position depends
						// only on the children before it.
						c.Location = location;
						if (c.AutoSize)
							c.Size = c.GetPreferredSize(displayRectangle.Size);

						// Other directions place every child at the start position, because the
						// location is never advanced for them.
						switch (_settings.FlowDirection)
						{
							case FlowDirection.LeftToRight:
								// Example: a start X of 3, children 40 and 60 wide and a
								// Distance.X of 5 place the second child at 48, and the width ends
								// at 108.
								localSize.Width = location.X + c.Size.Width;
								localSize.Height = Math.Max(localSize.Height, location.Y + c.Size.Height);
								location.Y = displayRectangle.Y;
								location.X += c.Width + _settings.Distance.X;
								break;
							case FlowDirection.TopDown:
								localSize.Width = Math.Max(localSize.Width, location.X + c.Size.Width);
								localSize.Height = location.Y + c.Size.Height;
								location.X = displayRectangle.X;
								// The next child starts below this one plus the vertical gap; X
								// returns to the display rectangle's left edge.
								location.Y += c.Height + _settings.Distance.Y;
								break;
						}
					}

					// Extents are already measured from the control's origin and include the
					// starting offset, so only the right and bottom padding are added.
					_preferredSize = localSize + new Size(control.Padding.Right, control.Padding.Bottom);

					return control.AutoSize;
				}
			}
		}
	}
}
