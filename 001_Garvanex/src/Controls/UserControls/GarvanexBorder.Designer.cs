using Garvanex.Infrastructure.Ui;

namespace Garvanex.Controls.UserControls
{
  partial class GarvanexBorder
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      this._topLine = new Garvanex.Controls.UserControls.GarvanexLine();
      this._leftLine = new Garvanex.Controls.UserControls.GarvanexLine();
      this._rightLine = new Garvanex.Controls.UserControls.GarvanexLine();
      this._bottomLine = new Garvanex.Controls.UserControls.GarvanexLine();
      this._panel = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // _topLine
      // 
      this._topLine.AutoSize = true;
      this._topLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._topLine.Dock = System.Windows.Forms.DockStyle.Top;
      this._topLine.LineWidth = 1;
      this._topLine.Location = new System.Drawing.Point(1, 0);
      this._topLine.Margin = new System.Windows.Forms.Padding(0);
      this._topLine.Name = "_topLine";
      this._topLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
      this._topLine.Size = new System.Drawing.Size(682, 1);
      this._topLine.TabIndex = 0;
      // 
      // _leftLine
      // 
      this._leftLine.AutoSize = true;
      this._leftLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._leftLine.Dock = System.Windows.Forms.DockStyle.Left;
      this._leftLine.LineWidth = 1;
      this._leftLine.Location = new System.Drawing.Point(0, 0);
      this._leftLine.Margin = new System.Windows.Forms.Padding(0);
      this._leftLine.Name = "_leftLine";
      this._leftLine.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      this._leftLine.Size = new System.Drawing.Size(1, 353);
      this._leftLine.TabIndex = 1;
      // 
      // _rightLine
      // 
      this._rightLine.AutoSize = true;
      this._rightLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._rightLine.Dock = System.Windows.Forms.DockStyle.Right;
      this._rightLine.LineWidth = 1;
      this._rightLine.Location = new System.Drawing.Point(683, 0);
      this._rightLine.Margin = new System.Windows.Forms.Padding(0);
      this._rightLine.Name = "_rightLine";
      this._rightLine.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      this._rightLine.Size = new System.Drawing.Size(1, 353);
      this._rightLine.TabIndex = 2;
      // 
      // _bottomLine
      // 
      this._bottomLine.AutoSize = true;
      this._bottomLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._bottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._bottomLine.LineWidth = 1;
      this._bottomLine.Location = new System.Drawing.Point(1, 352);
      this._bottomLine.Margin = new System.Windows.Forms.Padding(0);
      this._bottomLine.Name = "_bottomLine";
      this._bottomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
      this._bottomLine.Size = new System.Drawing.Size(682, 1);
      this._bottomLine.TabIndex = 3;
      // 
      // _panel
      // 
      this._panel.BackColor = System.Drawing.Color.Transparent;
      this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._panel.Location = new System.Drawing.Point(1, 1);
      this._panel.Name = "_panel";
      this._panel.Size = new System.Drawing.Size(682, 351);
      this._panel.TabIndex = 4;
      // 
      // GarvanexBorder
      // 
      this.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._panel);
      this.Controls.Add(this._bottomLine);
      this.Controls.Add(this._topLine);
      this.Controls.Add(this._rightLine);
      this.Controls.Add(this._leftLine);
      this.Name = "GarvanexBorder";
      this.Size = new System.Drawing.Size(684, 353);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private Garvanex.Controls.UserControls.GarvanexLine _topLine;
    private Garvanex.Controls.UserControls.GarvanexLine _leftLine;
    private Garvanex.Controls.UserControls.GarvanexLine _rightLine;
    private Garvanex.Controls.UserControls.GarvanexLine _bottomLine;
    private System.Windows.Forms.Panel _panel;
  }
}
