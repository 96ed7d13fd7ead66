using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Designers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// Bottom bar of a view: a one-pixel line over a panel that holds the view's buttons. The panel
	/// takes the footer colour and can be filled in the designer.
	/// </summary>
	[Designer(typeof(PanelHolderDesigner))]
	public class GarvanexViewFooterControl : XtraUserControl, IPanelHolder
	{
		private GarvanexLine _line;
		protected Panel _panel;

		public GarvanexViewFooterControl()
		{
			InitializeComponent();
			_panel.BackColor = UiGlobals.FooterBackColor;
		}

		[UsedImplicitly]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Panel Panel
		{
			get { return _panel; }
		}

		/// <summary>
		/// The line is added after the panel, so it docks first and takes the top edge; the panel
		/// fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this._line = new Garvanex.Controls.UserControls.GarvanexLine();
			this._panel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _line
			// 
			this._line.AutoSize = true;
			this._line.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._line.Dock = System.Windows.Forms.DockStyle.Top;
			this._line.LineWidth = 1;
			this._line.Location = new System.Drawing.Point(0, 0);
			this._line.Margin = new System.Windows.Forms.Padding(0);
			this._line.Name = "_line";
			this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			this._line.Size = new System.Drawing.Size(250, 1);
			this._line.TabIndex = 0;
			// 
			// _panel
			// 
			this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panel.Location = new System.Drawing.Point(0, 1);
			this._panel.Margin = new System.Windows.Forms.Padding(0);
			this._panel.Name = "_panel";
			this._panel.Size = new System.Drawing.Size(250, 60);
			this._panel.TabIndex = 1;
			// 
			// GarvanexViewFooterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panel);
			this.Controls.Add(this._line);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "GarvanexViewFooterControl";
			this.Size = new System.Drawing.Size(250, 61);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
