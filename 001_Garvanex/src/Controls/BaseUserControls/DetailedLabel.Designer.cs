namespace Garvanex.Controls.BaseUserControls
{
    partial class DetailedLabel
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
            this._descriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this.SuspendLayout();
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
            this._descriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._descriptionLabel.Location = new System.Drawing.Point(0, 30);
            this._descriptionLabel.Margin = new System.Windows.Forms.Padding(0);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this._descriptionLabel.Size = new System.Drawing.Size(472, 15);
            this._descriptionLabel.TabIndex = 10;
            this._descriptionLabel.Text = "Multiline description ....";
            // 
            // _captionLabel
            // 
            this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._captionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._captionLabel.Location = new System.Drawing.Point(0, 0);
            this._captionLabel.Margin = new System.Windows.Forms.Padding(0);
            this._captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Size = new System.Drawing.Size(88, 30);
            this._captionLabel.TabIndex = 11;
            this._captionLabel.Text = "Field Caption";
            // 
            // DetailedLabel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._captionLabel);
            this.Name = "DetailedLabel";
            this.Size = new System.Drawing.Size(472, 123);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected Garvanex.Controls.Controls.GarvanexLabel _descriptionLabel;
        protected Garvanex.Controls.Controls.GarvanexLabel _captionLabel;
    }
}
