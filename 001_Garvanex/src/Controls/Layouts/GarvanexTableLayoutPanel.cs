/*
 * TableLayoutPanel that paints its own grid lines, caches preferred sizes and builds handlers that
 * clamp a column's width. User painting with double buffering is enabled. OnCellPaint draws thin
 * lines around each child's merged cell area: outer lines on the first and last visible rows and
 * columns, and inner lines on the other boundaries. GetPreferredSize memoises results per proposed
 * size, and the cache is emptied on every Layout event. CreateColumnMinMaxWidthHandler returns an
 * event handler that switches one column between an absolute minimum, an absolute maximum and a
 * caller-chosen style, depending on the table's width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Controls.Layouts
{
	public class GarvanexTableLayoutPanel : TableLayoutPanel, IGarvanexControl
	{
		private bool _drawLines;
		private bool _drawOuterLines;
		/// <summary>
		/// Maps a proposed size to the base preferred size computed for it; the cache is cleared in
		/// the Layout handler.
		/// </summary>
		private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

		public GarvanexTableLayoutPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			GarvanexControlProperties = new GarvanexControlProperties(this)
			{
				ControlStyle = ControlStyleKind.None
			};

			Layout += GarvanexTableLayoutPanel_Layout;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DrawLines
		{
			get { return _drawLines; }
			set { _drawLines = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DrawOuterLines
		{
			get { return _drawOuterLines; }
			set { _drawOuterLines = value; }
		}

		[UsedImplicitly, Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexControlProperties GarvanexControlProperties { get; private set; }

		/// <summary>
		/// All parameters are captured by the returned closure; lastColumn is assigned inside it,
		/// so a default computed on the first call is kept for every later call of that handler.
		/// </summary>
		public static EventHandler CreateColumnMinMaxWidthHandler(int column, float minWidth, float maxWidth,
			SizeType sizeType = SizeType.Percent, float width = 100f, int lastColumn = -1, bool updateLastColumn = false)
		{
			return (sender, args) =>
			{
				var tableLayoutPanel = sender as TableLayoutPanel;
				if (tableLayoutPanel == null)
					return;

				// Returns without changes when the column index lies beyond the current widths or
				// the column styles.
				var columnWidths = tableLayoutPanel.GetColumnWidths();
				if (columnWidths.Length <= column)
					return;

				if (tableLayoutPanel.ColumnStyles.Count <= column)
					return;

				if (lastColumn < 0)
					lastColumn = tableLayoutPanel.ColumnCount - 1;

				// Sums the space taken by the other columns up to lastColumn: AutoSize columns add
				// their rendered width, Absolute columns add their style width, and Percent
				// columns add nothing.
				float absoluteSum = 0;
				for (int i = 0; i < tableLayoutPanel.ColumnStyles.Count; i++)
				{
					if (i == column || i > lastColumn)
						continue;

					var style = tableLayoutPanel.ColumnStyles[i];
					switch (style.SizeType)
					{
						case SizeType.AutoSize:
							absoluteSum += columnWidths[i];
							break;
						case SizeType.Absolute:
							absoluteSum += style.Width;
							break;
					}
				}

				// Example: other columns of 100 and 50 absolute and a maxWidth of 300 give 450, so
				// the column is pinned at 300 only once the table is at least 450 wide.
				var widthOfAllControlsWhenMax = absoluteSum + maxWidth;
				var widthOfAllControlsWhenMin = absoluteSum + minWidth;

				// Percent 100 style given to the last column whenever the clamped column is fixed
				// at its minimum or maximum.
				var config = new
				{
					SizeType = SizeType.Percent,
					Value = 100f
				};

				var columnStyle = tableLayoutPanel.ColumnStyles[column];
				// A bound of zero or less disables that bound. The maximum is checked first, so it
				// wins when both conditions hold.
				if (maxWidth > 0 && tableLayoutPanel.Width >= widthOfAllControlsWhenMax)
				{
					columnStyle.SizeType = SizeType.Absolute;
					columnStyle.Width = maxWidth;
					if (updateLastColumn)
					{
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].SizeType = config.SizeType;
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].Width = config.Value;
					}
				}
				else if (minWidth > 0 && tableLayoutPanel.Width < widthOfAllControlsWhenMin)
				{
					columnStyle.SizeType = SizeType.Absolute;
					columnStyle.Width = minWidth;
					if (updateLastColumn)
					{
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].SizeType = config.SizeType;
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].Width = config.Value;
					}
				}
				else
				{
					// Between the bounds the column takes the caller's style, Percent 100 by
					// default; with updateLastColumn the last column becomes AutoSize with zero
					// width.
					columnStyle.SizeType = sizeType;
					columnStyle.Width = width;
					if (updateLastColumn)
					{
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].SizeType = SizeType.AutoSize;
						tableLayoutPanel.ColumnStyles[tableLayoutPanel.ColumnCount - 1].Width = 0;
					}
				}
			};
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size size;
			// A cache hit skips the base calculation entirely until the next Layout event clears
			// the cache.
			if (!_preferredSizes.TryGetValue(proposedSize, out size))
			{
				size = base.GetPreferredSize(proposedSize);
				_preferredSizes[proposedSize] = size;
			}
			return size;
		}

		protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
		{
			base.OnCellPaint(e);
			if (DrawLines || DrawOuterLines)
			{
				var controlRow = e.Row;
				var controlColumn = e.Column;

				var endRow = controlRow;
				var endColumn = controlColumn;

				// When a control occupies the cell, its row, column and spans define the whole
				// merged area, so lines go only on that area's edges, not between the cells it
				// spans.
				var control = GetControlFromPosition(e.Column, e.Row);
				if (control != null)
				{
					controlRow = GetRow(control);
					controlColumn = GetColumn(control);
					endRow = controlRow + GetRowSpan(control) - 1;
					endColumn = controlColumn + GetColumnSpan(control) - 1;
				}

				// Pen colour is the disabled text colour with brightness factor 0.9, at width 0.2.
				using (var pen = new Pen(ColorTools.ChangeColorBrightness(UiGlobals.DisabledTextColor, 0.9f), 0.2f))
				{
					if (DrawOuterLines)
					{
						if (e.Row == controlRow)
						{
							//first + visible
							var indexOfFirst = GetRowHeights().IndexOfFirst(x => x != 0);
							// Checking for the first non-zero height keeps the top border on the
							// first visible row when leading rows are collapsed.
							if (indexOfFirst == e.Row)
								e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right,
									e.CellBounds.Top);
						}
						if (e.Column == controlColumn)
						{
							//first + visible
							var indexOfFirst = GetColumnWidths().IndexOfFirst(x => x != 0);
							if (indexOfFirst == e.Column)
								e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Left,
									e.CellBounds.Bottom - 1);
						}
						if (e.Row == endRow)
						{
							//last
							if (GetRowHeights().Skip(e.Row + 1).All(x => x == 0))
							{
								e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right,
									e.CellBounds.Bottom - 1);
							}
						}
						if (e.Column == endColumn)
						{
							//last
							if (GetColumnWidths().Skip(e.Column + 1).All(x => x == 0))
							{
								e.Graphics.DrawLine(pen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1,
									e.CellBounds.Bottom - 1);
							}
						}
					}
					if (DrawLines)
					{
						if (e.Row == endRow)
						{
							//last
							if (!GetRowHeights().Skip(e.Row + 1).All(x => x == 0))
							{
								e.Graphics.DrawLine(pen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right,
									e.CellBounds.Bottom - 1);
							}
						}
						if (e.Column == endColumn)
						{
							//last
							if (!GetColumnWidths().Skip(e.Column + 1).All(x => x == 0))
							{
								e.Graphics.DrawLine(pen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1,
									e.CellBounds.Bottom - 1);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Any layout pass can change row and column sizes, so every cached preferred size is
		/// discarded.
		/// </summary>
		private void GarvanexTableLayoutPanel_Layout(object sender, LayoutEventArgs e)
		{
			_preferredSizes.Clear();
		}
	}
}
