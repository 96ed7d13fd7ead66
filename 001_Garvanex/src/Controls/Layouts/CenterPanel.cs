/*
 * Panel whose layout engine places each visible child either at the display rectangle's top-left
 * or centred in the client area, depending on ContentAlignment. The panel delegates to a nested
 * settings object that owns a private LayoutEngine, and the engine reads the alignment back from
 * that object. Changing the alignment to a new value lays the panel out again at once. Each layout
 * pass records a preferred size, and GetPreferredSize returns that recorded size, ignoring the
 * proposed size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Layouts
{
	public class CenterPanel : Panel
	{
		private readonly LayoutSettings _layoutSettings;

		public CenterPanel()
		{
			_layoutSettings = new LayoutSettings(this) {ContentAlignment = ContentAlignment.MiddleCenter};
		}

		public override LayoutEngine LayoutEngine
		{
			get { return _layoutSettings.Layout; }
		}

		[DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment ContentAlignment
		{
			get { return _layoutSettings.ContentAlignment; }
			set { _layoutSettings.ContentAlignment = value; }
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// Returns the size from the last layout pass; before any pass it is an empty Size.
			return _layoutSettings.PreferredSize;
		}

		private class LayoutSettings
		{
			private readonly PanelLayout _layout;
			private readonly Control _parent;
			private ContentAlignment _contentAlignment = ContentAlignment.MiddleCenter;

			public LayoutSettings(Control parent)
			{
				_parent = parent;
				_layout = new PanelLayout(this);
			}

			public Size PreferredSize
			{
				get { return _layout.PreferredSize; }
			}

			public ContentAlignment ContentAlignment
			{
				get { return _contentAlignment; }
				set
				{
					if (!PropertyChangedNotifier.SetField(ref _contentAlignment, value))
						return;

					// Lays out the owning panel directly instead of waiting for a layout event, so
					// the new alignment applies immediately.
					_layout.Layout(_parent, new LayoutEventArgs(_parent, String.Empty));
				}
			}

			public LayoutEngine Layout
			{
				get { return _layout; }
			}

			private class PanelLayout : LayoutEngine
			{
				private readonly LayoutSettings _settings;
				private Size _preferredSize;

				public PanelLayout(LayoutSettings settings)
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
					var paddingRectangle = control.ClientRectangle;
					_preferredSize = new Size();

					foreach (Control c in control.Controls)
					{
						if (c.Visible)
						{
							if (c.AutoSize)
								c.Size = c.GetPreferredSize(displayRectangle.Size);

							// Alignments other than TopLeft and MiddleCenter leave the child's
							// location unchanged; only its auto size may have been updated above.
							switch (_settings.ContentAlignment)
							{
								case ContentAlignment.TopLeft:
									c.Location = displayRectangle.Location;
									break;
								case ContentAlignment.MiddleCenter:
									// Centres against the client rectangle, e.g. a client width of
									// 200 and a child width of 50 give X = 75; padding is not
									// subtracted.
									c.Location = new Point((paddingRectangle.Width - c.Width)/2,
										(paddingRectangle.Height - c.Height)/2);
									break;
							}
							// Children overlap rather than stack, so the preferred size is the
							// largest child plus its margin and the panel padding, not a sum.
							_preferredSize = new Size(
								Math.Max(c.Width + c.Margin.Horizontal + control.Padding.Horizontal,
									_preferredSize.Width),
								Math.Max(c.Height + c.Margin.Vertical + control.Padding.Vertical,
									_preferredSize.Height));
						}
					}

					// Returning AutoSize asks the parent to lay out again when this panel sizes
					// itself to its content.
					return control.AutoSize;
				}
			}
		}
	}
}
