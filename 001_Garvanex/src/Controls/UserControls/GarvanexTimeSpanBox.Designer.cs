using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Diagnostics;
using Garvanex.Infrastructure.Events;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.UserControls
{
  public partial class GarvanexTimeSpanBox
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
      this.components = new System.ComponentModel.Container();
      this._edit = new Controls.GarvanexTimeSpanEdit();
      ((System.ComponentModel.ISupportInitialize)(this._edit.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // _descriptionLabel
      // 
      this._descriptionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.AutoHeightLabelStyle;
      this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.DescriptionGray;
      this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
      this._descriptionLabel.Size = new System.Drawing.Size(521, 15);
      // 
      // _captionLabel
      // 
      this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this._captionLabel.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
      this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.EditorCaption;
      // 
      // _edit
      // 
      this._edit.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
      this._edit.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
      this._edit.Dock = System.Windows.Forms.DockStyle.Top;
      this._edit.EditValue = System.TimeSpan.Parse("00:00:00");
      this._edit.Location = new System.Drawing.Point(0, 30);
      this._edit.Margin = new System.Windows.Forms.Padding(0);
      this._edit.MinimumSize = new System.Drawing.Size(0, 30);
      this._edit.Name = "_edit";
      this._edit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._edit.Properties.Mask.EditMask = "dd.HH:mm:ss";
      this._edit.Size = new System.Drawing.Size(521, 30);
      this._edit.TabIndex = 12;
      // 
      // GarvanexTimeSpanBox
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this._edit);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "GarvanexTimeSpanBox";
      this.Size = new System.Drawing.Size(521, 95);
      this.Controls.SetChildIndex(this._captionLabel, 0);
      this.Controls.SetChildIndex(this._edit, 0);
      this.Controls.SetChildIndex(this._descriptionLabel, 0);
      ((System.ComponentModel.ISupportInitialize)(this._edit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private Garvanex.Controls.Controls.GarvanexTimeSpanEdit _edit;
  }
}
