using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;

namespace Garvanex.Controls.UserControls
{
  public partial class GarvanexDropDownButtonControl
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
      this._panel = new Garvanex.Controls.Layouts.OverflowPanel();
      this._button = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._dropDown = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _panel
      // 
      this._panel.AutoSize = true;
      this._panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._panel.BackColor = System.Drawing.Color.Transparent;
      this._panel.Controls.Add(this._button);
      this._panel.Controls.Add(this._dropDown);
      this._panel.Distance = new System.Drawing.Point(-1, -1);
      this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._panel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
      this._panel.Location = new System.Drawing.Point(0, 0);
      this._panel.Margin = new System.Windows.Forms.Padding(0);
      this._panel.Name = "_panel";
      this._panel.Size = new System.Drawing.Size(51, 30);
      this._panel.TabIndex = 1;
      // 
      // _button
      // 
      this._button.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this._button.AutoSize = true;
      this._button.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
      this._button.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._button.Location = new System.Drawing.Point(0, 0);
      this._button.Margin = new System.Windows.Forms.Padding(0);
      this._button.MinimumSize = new System.Drawing.Size(0, 30);
      this._button.Name = "_button";
      this._button.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
      this._button.Size = new System.Drawing.Size(36, 30);
      this._button.TabIndex = 0;
      // 
      // _dropDown
      // 
      this._dropDown.AllowFocus = false;
      this._dropDown.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      this._dropDown.AutoSize = true;
      this._dropDown.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
      this._dropDown.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._dropDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
      this._dropDown.Location = new System.Drawing.Point(35, 0);
      this._dropDown.Margin = new System.Windows.Forms.Padding(0);
      this._dropDown.MinimumSize = new System.Drawing.Size(0, 30);
      this._dropDown.Name = "_dropDown";
      this._dropDown.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
      this._dropDown.Size = new System.Drawing.Size(16, 30);
      this._dropDown.TabIndex = 1;
      this._dropDown.TabStop = false;
      // 
      // GarvanexDropDownButtonControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this._panel);
      this.Name = "GarvanexDropDownButtonControl";
      this.Size = new System.Drawing.Size(51, 30);
      this._panel.ResumeLayout(false);
      this._panel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private Garvanex.Controls.Layouts.OverflowPanel _panel;
    private GarvanexSimpleButton _button;
    private GarvanexSimpleButton _dropDown;
  }
}
