using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls
{
  public partial class TokenCheckedListEditor 
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this._flowLayoutPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
      this.SuspendLayout();
      // 
      // _flowLayoutPanel
      // 
      this._flowLayoutPanel.AutoSize = true;
      this._flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this._flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this._flowLayoutPanel.Name = "_flowLayoutPanel";
      this._flowLayoutPanel.Size = new System.Drawing.Size(539, 0);
      this._flowLayoutPanel.TabIndex = 2;
      // 
      // TokenCheckedListEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this._flowLayoutPanel);
      this.Name = "TokenCheckedListEditor";
      this.Size = new System.Drawing.Size(539, 44);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private  Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _flowLayoutPanel;
  }
}
