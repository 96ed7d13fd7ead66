using System.Windows.Forms;
using System.Drawing;

namespace   Garvanex.Controls.UserControls
{
	public class OpaquePanel:System.Windows.Forms.Panel
	{
		private System.ComponentModel.IContainer components;

		public OpaquePanel()
		{
			InitializeComponent();
			SetStyle(ControlStyles.Opaque, true);
			// WS_EX_TRANSPARENT lets the controls beneath paint first. With Opaque set and double
			// buffering off, nothing erases them, so they show through.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				cp.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT
				return cp;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ProgressPanel
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ProgressPanel";
			this.Size = new System.Drawing.Size(909, 411);
			this.ResumeLayout(false);

		}
	}

}
