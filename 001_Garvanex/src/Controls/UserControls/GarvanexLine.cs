using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Orientation = Garvanex.Controls.Editors.Orientation;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// A separator line: the whole control is painted in BackColor, and with AutoSize on it is
	/// LineWidth pixels thick across its Orientation while the other side follows its size or dock.
	/// </summary>
	[ToolboxItem(true)]
	public class GarvanexLine : UserControl
	{
		private int _lineWidth = 1;
		private Orientation _orientation = Orientation.Horizontal;

		public GarvanexLine()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			// The same colour GarvanexTableLayoutPanel draws its grid lines with.
			BackColor = ColorTools.ChangeColorBrightness(UiGlobals.DisabledTextColor, 0.9f);
			Margin = new Padding(0);
		}

		/// <summary>
		/// Thickness in pixels: the height of a horizontal line, the width of a vertical one.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(1)]
		public int LineWidth
		{
			get { return _lineWidth; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _lineWidth, value))
					OnLineChanged();
			}
		}

		[Category("Appearance")]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return _orientation; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _orientation, value))
					OnLineChanged();
			}
		}

		/// <summary>
		/// Only the thickness is decided here; the length stays what it is.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return Orientation == Orientation.Horizontal
				? new Size(Width, LineWidth)
				: new Size(LineWidth, Height);
		}

		/// <summary>
		/// An auto-sized line takes its new thickness at the next layout of its parent.
		/// </summary>
		private void OnLineChanged()
		{
			if (Parent != null)
				Parent.PerformLayout(this, "Bounds");
			Invalidate();
		}
	}
}
