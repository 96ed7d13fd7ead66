namespace Garvanex.Views.Grids
{
    partial class TreeListView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._header = new Garvanex.Controls.UserControls.GarvanexTableHeaderControl2();
            this._tree = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            ((System.ComponentModel.ISupportInitialize)(this._tree)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Location = new System.Drawing.Point(3, 3);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 10);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.HeadingLookup;
            this._header.HeaderOptions.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.HeadingLookup;
            this._header.HeaderOptions.IsFormHeader = false;
            this._header.HeaderOptions.Text = "[Caption]";
            this._header.IsButtonPanelVisible = false;
            this._header.IsFormHeader = false;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(790, 51);
            this._header.TabIndex = 4;
            this._header.Text = "[Caption]";
            // 
            // _tree
            // 
            this._tree.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Empty.Options.UseBackColor = true;
            this._tree.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Row.Options.UseBackColor = true;
            this._tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.HotTrackBackColor = System.Drawing.Color.FromArgb(251, 253, 251);
            this._tree.KeyFieldName = "Id";
            this._tree.Location = new System.Drawing.Point(0, 51);
            this._tree.Margin = new System.Windows.Forms.Padding(0);
            this._tree.Name = "_tree";
            this._tree.OptionsBehavior.AllowCopyToClipboard = false;
            this._tree.OptionsBehavior.AutoPopulateColumns = false;
            this._tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._tree.OptionsBehavior.Editable = false;
            this._tree.OptionsBehavior.PopulateServiceColumns = true;
            this._tree.OptionsBehavior.ReadOnly = true;
            this._tree.OptionsCustomization.AllowBandMoving = false;
            this._tree.OptionsCustomization.AllowBandResizing = false;
            this._tree.OptionsCustomization.AllowColumnMoving = false;
            this._tree.OptionsCustomization.AllowColumnResizing = false;
            this._tree.OptionsCustomization.AllowQuickHideColumns = false;
            this._tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this._tree.OptionsFilter.AllowFilterEditor = false;
            this._tree.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this._tree.OptionsLayout.AddNewColumns = false;
            this._tree.OptionsMenu.EnableColumnMenu = false;
            this._tree.OptionsMenu.EnableFooterMenu = false;
            this._tree.OptionsMenu.ShowAutoFilterRowItem = false;
            this._tree.OptionsNavigation.AutoMoveRowFocus = true;
            this._tree.OptionsNavigation.UseTabKey = true;
            this._tree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._tree.OptionsView.AllowGlyphSkinning = true;
            this._tree.OptionsView.AllowHtmlDrawHeaders = true;
            this._tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this._tree.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this._tree.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this._tree.OptionsView.ShowHorzLines = false;
            this._tree.OptionsView.ShowIndicator = false;
            this._tree.OptionsView.ShowVertLines = false;
            this._tree.ParentFieldName = "ParentId";
            this._tree.PreviewFieldName = "Preview";
            this._tree.RowHeight = 32;
            this._tree.Size = new System.Drawing.Size(790, 410);
            this._tree.TabIndex = 5;
            // 
            // TreeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._tree);
            this.Controls.Add(this._header);
            this.Name = "TreeListView";
            this.Size = new System.Drawing.Size(790, 461);
            ((System.ComponentModel.ISupportInitialize)(this._tree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
