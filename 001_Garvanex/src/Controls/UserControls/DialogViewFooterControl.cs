/*
 * A dialog footer holding Cancel and OK buttons in a flow panel that fills the inherited _panel.
 * Both panels grow and shrink to fit the buttons, and the buttons are exposed through getter-only
 * properties.
 */
using Garvanex.Controls.Layouts;
using Garvanex.Controls.Controls;
using DevExpress.Utils;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;

namespace  Garvanex.Controls.UserControls
{
	public class DialogViewFooterControl : GarvanexViewFooterControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The panel flows right to left, so _cancelButton, added first, sits at the right edge and
		/// _okButton to its left. With WrapContents off, both stay on one row.
		/// </summary>
		protected GarvanexFlowLayoutPanel RightCommandPanel;

		protected GarvanexSimpleButton _cancelButton;
		protected GarvanexSimpleButton _okButton;
		

		public DialogViewFooterControl()
		{
			InitializeComponent();
		}
		
		public GarvanexSimpleButton OkButton {get {return _okButton;}}
		public GarvanexSimpleButton CancelButton {get {return _cancelButton;}}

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
			this.RightCommandPanel = (new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel());
			this._cancelButton = (new Garvanex.Controls.Controls.GarvanexSimpleButton());
			this._okButton = (new Garvanex.Controls.Controls.GarvanexSimpleButton());
			this._panel.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _panel
			// 
			this._panel.AutoSize = true;
			this._panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._panel.Controls.Add(this.RightCommandPanel);
			this._panel.Size = new System.Drawing.Size(250, 60);
			// 
			// RightCommandPanel
			// 
			this.RightCommandPanel.AutoSize = true;
			this.RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.RightCommandPanel.Controls.Add(this._cancelButton);
			this.RightCommandPanel.Controls.Add(this._okButton);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle1;
			this.RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RightCommandPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.RightCommandPanel.Location = new System.Drawing.Point(0, 0);
			this.RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
			this.RightCommandPanel.Name = "RightCommandPanel";
			this.RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this.RightCommandPanel.Size = new System.Drawing.Size(250, 60);
			this.RightCommandPanel.TabIndex = 2;
			this.RightCommandPanel.WrapContents = false;
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._cancelButton.AutoSize = true;
			this._cancelButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
			this._cancelButton.Location = new System.Drawing.Point(115, 15);
			this._cancelButton.Margin = new System.Windows.Forms.Padding(5);
			this._cancelButton.MinimumSize = new System.Drawing.Size(100, 30);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._cancelButton.ShowFocusRectangle = DefaultBoolean.True;
			this._cancelButton.Size = new System.Drawing.Size(100, 30);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Cancel";
			// 
			// _okButton
			// 
			this._okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._okButton.AutoSize = true;
			this._okButton.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
			this._okButton.Location = new System.Drawing.Point(5, 15);
			this._okButton.Margin = new System.Windows.Forms.Padding(5);
			this._okButton.MinimumSize = new System.Drawing.Size(100, 30);
			this._okButton.Name = "_okButton";
			this._okButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._okButton.ShowFocusRectangle = DefaultBoolean.True;
			this._okButton.Size = new System.Drawing.Size(100, 30);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			// 
			// DialogViewFooterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Name = "DialogViewFooterControl";
			this.Size = new System.Drawing.Size(250, 61);
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this.RightCommandPanel.ResumeLayout(false);
			this.RightCommandPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
