/*
 * Memo editor that can grow its height to fit its text and switch its scroll bars to match how far
 * the text overflows. It also tints itself when flagged as changed and reports to wheel-handling
 * code whether a scroll can still move. Height fitting runs on every layout and every text change,
 * while scroll bar selection runs on layout only. The changed colors and the flag that enables
 * them live on GarvanexRepositoryItemMemoEdit, which this editor's class info names as its
 * repository item.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	public class GarvanexMemoEdit : MemoEdit, IGarvanexBaseControl, IScrollableInfo
	{
		public GarvanexMemoEdit()
		{
			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			{
				ControlStyle = ControlStyleKind.Default,
				UiStyleConrtollerStyle = Style.Editor
			};
			TextChanged += GarvanexMemoEdit_TextChanged;
		}

		[DefaultValue(false), Category("Behavior")]
		public bool AutoHeight
		{
			get { return _autoHeight; }
			// The setter raises OnPropertiesChanged even when the value is unchanged, unlike
			// AutoScrollBars below.
			set
			{
				_autoHeight = value;
				OnPropertiesChanged();
			}
		}

		[DefaultValue(false), Category("Behavior")]
		public bool AutoScrollBars
		{
			get { return _autoScrollBars; }
			set
			{
				if (_autoScrollBars != value)
				{
					_autoScrollBars = value;
					OnPropertiesChanged();
				}
			}
		}

		[UsedImplicitly, Category("Appearance"), DefaultValue(false)]
		public bool IsChanged
		{
			get { return _isChanged; }
			set
			{
				// SetField returns false for an equal value, so repeated sets leave BackColor
				// alone.
				if (!PropertyChangedNotifier.SetField(ref _isChanged, value))
					return;

				if (!Properties.UseChangedBackColor)
					return;

				BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
			}
		}

		[SmartTagSearchNestedProperties, DXCategory("Properties"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new GarvanexRepositoryItemMemoEdit Properties
		{
			get { return base.Properties as GarvanexRepositoryItemMemoEdit; }
		}

		/// <summary>
		/// GarvanexRepositoryItemMemoEdit returns this same instance, so the control and its
		/// repository item resolve to one registration with the custom view info and painter.
		/// </summary>
		internal static readonly EditorClassInfo GarvanexMemoEditEditorClassInfo = new EditorClassInfo(
			typeof (GarvanexMemoEdit).Name, typeof (GarvanexMemoEdit), typeof (GarvanexRepositoryItemMemoEdit),
			typeof (GarvanexMemoEditViewInfo), new GarvanexMemoEditPainter(), true, EditImageIndexes.MemoEdit,
			typeof (MemoEditAccessible));

		protected override EditorClassInfo EditorClassInfo
		{
			get { return GarvanexMemoEditEditorClassInfo; }
		}

		private bool _autoHeight;
		private bool _autoScrollBars;
		private bool _isChanged;

		[UsedImplicitly, Category("Appearance"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// A control that is being disposed is neither resized nor given new scroll bars.
			if (IsDisposing)
				return;

			if (AutoHeight)
				AutosizeHeight();

			if (AutoScrollBars)
				AdjustScrollbars();
		}

		private void AdjustScrollbars()
		{
			var viewInfo = (MemoEditViewInfo) GetViewInfo();
			using (Graphics g = CreateGraphics())
			using (var graphicsCache = new GraphicsCache(g))
			{
				// Needed height comes from the view info at the mask box width plus 6, and needed
				// width from measuring the whole text in one MeasureString call, also plus 6. Both
				// are compared with the control's own size. For example, needing 120 high and 150
				// wide in a control 200 wide and 80 high gives ScrollBars.Vertical.
				int requiredHeight = ((IHeightAdaptable) viewInfo).CalcHeight(graphicsCache,
					viewInfo.MaskBoxRect.Width + 6);

				int requiredWidth = (int) g.MeasureString(Text, viewInfo.Appearance.Font, 0,
					viewInfo.Appearance.GetStringFormat()).Width + 6;

				Properties.ScrollBars = requiredHeight > Height
					? (requiredWidth > Width ? ScrollBars.Both : ScrollBars.Vertical)
					: (requiredWidth > Width ? ScrollBars.Horizontal : ScrollBars.None);
			}
		}

		private void AutosizeHeight()
		{
			var viewInfo = (MemoEditViewInfo) GetViewInfo();
			// Asks the mask box for its height at its current width with no height limit and adds
			// 6; while there is no mask box, the height is left as is.
			if (MaskBox != null)
				Height = MaskBox.GetPreferredSize(new Size(viewInfo.MaskBoxRect.Width, int.MaxValue)).Height + 6;
		}

		private void GarvanexMemoEdit_TextChanged(object sender, System.EventArgs e)
		{
			if (AutoHeight)
				AutosizeHeight();
		}

		/// <summary>
		/// Checks the conditions for scrolling in the specified direction.
		/// </summary>
		/// <param name="e">
		/// The event data.
		/// </param>
		/// <returns>
		/// true if scrolling in the specified direction;
		/// otherwise, false.
		/// </returns>
		public bool CanScroll(MouseEventArgs e)
		{
			// Without a vertical scroll bar, the wheel is reported as allowed.
			IScrollBar scrollBar = scrollHelper.VScroll;

			if (scrollBar == null)
				return true;

			// scrolling isn't possible if the active scrollbar isn't visible
			if ((scrollBar.ViewInfo.Maximum == 0) && (scrollBar.ViewInfo.Minimum == 0) &&
			    (scrollBar.ViewInfo.VisibleValue == 0))
			{
				return false;
			}

			// determine whether the physical current scrollbar position allows scrolling in the specified direction
			if (e.Delta < 0) // scroll down
			{
				return scrollBar.ViewInfo.VisibleValue < scrollBar.ViewInfo.VisibleMaximum;
			}
			else if (e.Delta > 0) // scroll up
			{
				return scrollBar.ViewInfo.VisibleValue > scrollBar.ViewInfo.Minimum;
			}
			// A zero Delta names no direction, so it counts as no scroll.
			return false;
		}
	}
}
