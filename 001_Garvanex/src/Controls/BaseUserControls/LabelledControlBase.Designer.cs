namespace Garvanex.Controls.BaseUserControls
{
    partial class LabelledControlBase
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this.SuspendLayout();
            // 
            // _captionLabel
            // 
            this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._captionLabel.Location = new System.Drawing.Point(0, 0);
            this._captionLabel.Margin = new System.Windows.Forms.Padding(0);
            this._captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this._captionLabel.Size = new System.Drawing.Size(58, 30);
            this._captionLabel.TabIndex = 2;
            this._captionLabel.Text = "Caption";
            // 
            // LabelledControlBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._captionLabel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LabelledControlBase";
            this.Size = new System.Drawing.Size(637, 58);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexLabel _captionLabel;
    }
}
