namespace Garvanex.Controls.BaseUserControls
{
    partial class DetailedCheckbox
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
            this._checkEdit = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).BeginInit();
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
            this._descriptionLabel.Size = new System.Drawing.Size(170, 15);
            this._descriptionLabel.TabIndex = 10;
            this._descriptionLabel.Text = "Description";
            // 
            // _checkEdit
            // 
            this._checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._checkEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this._checkEdit.Location = new System.Drawing.Point(0, 0);
            this._checkEdit.Margin = new System.Windows.Forms.Padding(0);
            this._checkEdit.MinimumSize = new System.Drawing.Size(0, 30);
            this._checkEdit.Name = "_checkEdit";
            this._checkEdit.Properties.AutoHeight = false;
            this._checkEdit.Properties.AutoWidth = true;
            this._checkEdit.Properties.Caption = "Caption";
            this._checkEdit.Properties.FullFocusRect = true;
            this._checkEdit.Size = new System.Drawing.Size(74, 30);
            this._checkEdit.TabIndex = 7;
            // 
            // DetailedCheckbox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._checkEdit);
            this.Name = "DetailedCheckbox";
            this.Size = new System.Drawing.Size(170, 102);
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected Garvanex.Controls.Controls.GarvanexCheckEdit _checkEdit;
        protected Garvanex.Controls.Controls.GarvanexLabel _descriptionLabel;
    }
}
