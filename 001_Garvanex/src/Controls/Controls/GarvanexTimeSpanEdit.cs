/*
 * Time span editor with spin buttons only, an optional validation pass on each value change, a
 * changed-state back color and a cache of preferred sizes. GetPreferredSize stores the base result
 * for each proposed size, and the control's Layout event empties the store, so sizes are
 * recomputed only after a layout. The repository item carries the colors, the color toggle and
 * ValidateImmediately, and it forces TimeEditStyle to spin buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	public class GarvanexTimeSpanEdit : TimeSpanEdit, IGarvanexBaseEdit
	{
		public GarvanexTimeSpanEdit()
		{
			// With FixedHeight cleared, Windows Forms does not hold the control to a fixed height.
			SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
			GarvanexControlProperties = new GarvanexBaseEditProperties(this)
			{
				ControlStyle = ControlStyleKind.Default,
				UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
			};
			Layout += GarvanexTimeSpanEdit_Layout;
			EditValueChanged += GarvanexTimeSpanEdit_EditValueChanged;
		}

		private void GarvanexTimeSpanEdit_EditValueChanged(object sender, EventArgs e)
		{
			// ValidateImmediately is nullable; only true raises Validating on the mask box, while
			// null and false skip this step.
			if (Properties.ValidateImmediately == true)
				MaskBox.RaiseValidating(new CancelEventArgs());
		}

		[UsedImplicitly, Category("Appearance"), DefaultValue(false)]
		public bool IsChanged
		{
			get { return _isChanged; }
			set
			{
				// SetField both stores the value and reports whether it changed.
				if (!PropertyChangedNotifier.SetField(ref _isChanged, value))
					return;

				// When UseChangedBackColor is off, the flag still changes but BackColor is not
				// touched.
				if (!Properties.UseChangedBackColor)
					return;

				BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
			}
		}

		[SmartTagSearchNestedProperties, DXCategory("Properties"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new GarvanexRepositoryItemTimeSpanEdit Properties
		{
			get { return base.Properties as GarvanexRepositoryItemTimeSpanEdit; }
		}

		/// <summary>
		/// The name is a literal equal to the type name, and the class info is private, so only
		/// this control returns it.
		/// </summary>
		private static readonly EditorClassInfo GarvanexTimeSpanEditEditorClassInfo = new EditorClassInfo("GarvanexTimeSpanEdit",
			typeof (GarvanexTimeSpanEdit), typeof (GarvanexRepositoryItemTimeSpanEdit), typeof (TimeSpanEditViewInfo),
			new TimeSpanEditPainter(), true, EditImageIndexes.TimeSpanEdit, typeof (TimeSpanEditAccessible));

		protected override EditorClassInfo EditorClassInfo
		{
			get { return GarvanexTimeSpanEditEditorClassInfo; }
		}

		[UsedImplicitly, Category("Appearance"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseEditProperties GarvanexControlProperties { get; }

		#region Cached sizes

		private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();
		private bool _isChanged;

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size result;
			// For example, the first call with 200 by 0 asks the base and stores the answer; later
			// calls with 200 by 0 return the stored size until the next Layout event.
			if (!_preferredSizes.TryGetValue(proposedSize, out result))
			{
				result = base.GetPreferredSize(proposedSize);
				_preferredSizes[proposedSize] = result;
			}
			return result;
		}

		private void GarvanexTimeSpanEdit_Layout(object sender, LayoutEventArgs e)
		{
			_preferredSizes.Clear();
		}

	    #endregion
	}

	public class GarvanexRepositoryItemTimeSpanEdit : RepositoryItemTimeSpanEdit
	{
		private bool _useChangedBackColor;

		[DXCategory("Appearance")]
		public Color ChangedBackColor { get; } = UiGlobals.UpdatedFieldColor;

		[DXCategory("Appearance")]
		public Color DefaultBackColor { get; } = UiGlobals.ControlColor;

	    /// <summary>Gets or sets the value indicating whether to use different background color if IsChanged = true.</summary>
		/// <value>
		/// 	<c>True</c> if different background color is used when IsChanged = true; otherwise, <c>false</c>.</value>
		[DXCategory("Behavior"), DefaultValue(false)]
		public bool UseChangedBackColor
		{
			get { return _useChangedBackColor; }
			set
			{
				if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
					return;
				OnPropertiesChanged();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override TimeEditStyle TimeEditStyle
		{
            // The getter always reports spin buttons and the setter discards its value, so
            // assignments from the designer or code have no effect. The attributes keep it out of
            // the property grid and designer code.
            get { return TimeEditStyle.SpinButtons; }
            set{}
		}

		private bool? _validateImmediately;
		public bool? ValidateImmediately
		{
			get { return _validateImmediately; }
			// Unlike UseChangedBackColor, this raises OnPropertiesChanged on every set, including
			// an equal value.
			set { _validateImmediately = value;
				OnPropertiesChanged();
			}
		}
	}
}
