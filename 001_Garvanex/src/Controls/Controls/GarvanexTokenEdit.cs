using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
	/// <summary>
	///		<para>Represents a control that accepts formatted string text, arranged as a collection of editable tokens. Each token is a smallest formatted string element.</para>
	///	</summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(TimeEdit))]
	public class GarvanexTokenEdit : TokenEdit, IGarvanexBaseControl
	{
		/// <summary>
		/// FixedHeight is turned off so AutoHeight can grow the control as tokens wrap onto more
		/// lines.
		/// </summary>
		public GarvanexTokenEdit()
		{
			SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			{
				ControlStyle = ControlStyleKind.Default,
				UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
			};
		}

		#region Publish members

		/// <summary>Gets or sets whether the control height is calculated automatically based on the number of lines it displays.</summary>
		[DefaultValue(false), Category("Behavior")]
		public bool AutoHeight
		{
			// Stored on the repository item rather than in a field, so the control and its
			// Properties always agree.
			get { return Properties.AutoHeight; }
			set
			{
				Properties.AutoHeight = value;
				OnPropertiesChanged();
			}
		}

		[UsedImplicitly, Category("Appearance"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

		#endregion

		#region Overrides of ControlEdit

		internal static readonly EditorClassInfo GarvanexTokenEditEditorClassInfo = new EditorClassInfo(typeof (GarvanexTokenEdit).Name,
			typeof (GarvanexTokenEdit), typeof (GarvanexRepositoryItemTokenEdit), typeof (GarvanexTokenEditViewInfo), new TokenEditPainter(),
			true, EditImageIndexes.Default, typeof (TokenEditAccessible));

		/// <summary>
		///		<para>Returns the <see cref="DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit"/> object used for this <see cref="BaseEdit"/> descendant.</para>
		///	</summary>
		[SmartTagSearchNestedProperties, DXCategory("Properties"),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new GarvanexRepositoryItemTokenEdit Properties
		{
			get { return base.Properties as GarvanexRepositoryItemTokenEdit; }
		}

		protected override EditorClassInfo EditorClassInfo
		{
			get { return GarvanexTokenEditEditorClassInfo; }
		}

		#endregion
	}

	/// <summary>
	///		<para>Represents the collection of editable tokens. This class supports the Form Designer infrastructure and is not intended to be used directly from your code.</para>
	///	</summary>
	public class GarvanexRepositoryItemTokenEdit : RepositoryItemTokenEdit
	{
		/// <summary>
		/// Both colours are read once from UiGlobals when the item is created and have no setters.
		/// </summary>
		private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
		private readonly Color _defaultBackColor = UiGlobals.ControlColor;
		private bool _useChangedBackColor;

		[DXCategory("Appearance")]
		public Color ChangedBackColor
		{
			get { return _changedBackColor; }
		}

		[DXCategory("Appearance")]
		public Color DefaultBackColor
		{
			get { return _defaultBackColor; }
		}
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
		#region Overrides of RepositoryItemBaseEdit

		public override string EditorTypeName
		{
			// Has to match the name in GarvanexTokenEditEditorClassInfo for the editor registry to
			// resolve it.
			get { return typeof (GarvanexTokenEdit).Name; }
		}

		protected override EditorClassInfo EditorClassInfo
		{
			get { return GarvanexTokenEdit.GarvanexTokenEditEditorClassInfo; }
		}

		#endregion
	}
}
