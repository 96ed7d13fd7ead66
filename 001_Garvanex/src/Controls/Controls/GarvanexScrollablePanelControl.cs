/*
 * Panel control whose AutoScroll, AutoSize and AutoSizeMode are shown in the property grid and in
 * IntelliSense, and written by the designer. Each override, including the two scroll bar methods,
 * only calls the base member.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	public class GarvanexScrollablePanelControl : PanelControl
	{
		/// <summary>
		/// These attributes, not the property bodies, are what differ from the base: Visible
		/// serialization writes the value into designer code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true),
		 EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AutoScroll
		{
			get { return base.AutoScroll; }
			set { base.AutoScroll = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true),
		 EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true),
		 EditorBrowsable(EditorBrowsableState.Always)]
		public override AutoSizeMode AutoSizeMode
		{
			get { return base.AutoSizeMode; }
			set { base.AutoSizeMode = value; }
		}

		protected override void AdjustFormScrollbars(bool displayScrollbars)
		{
			base.AdjustFormScrollbars(displayScrollbars);
		}

		protected override void SyncScrollbars()
		{
			base.SyncScrollbars();
		}
	}
}
