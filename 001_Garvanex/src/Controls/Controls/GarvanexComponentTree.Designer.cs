using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Grids.CustomTreeList;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Garvanex.Controls.Controls {
  partial class GarvanexComponentTree {
    private IContainer components;
    private GarvanexTreeList2 _treeView;
    private TreeListColumn _textColumn;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this._treeView = new GarvanexTreeList2();
      this._textColumn = new TreeListColumn();
      ((ISupportInitialize)(this._treeView)).BeginInit();
      this.SuspendLayout();
      //
      // _treeView
      //
      this._treeView.BorderStyle = BorderStyles.NoBorder;
      this._treeView.Columns.AddRange(new TreeListColumn[] {
        this._textColumn});
      this._treeView.Dock = DockStyle.Fill;
      this._treeView.KeyFieldName = "Id";
      this._treeView.Location = new Point(0, 0);
      this._treeView.Margin = new Padding(0);
      this._treeView.Name = "GarvanexTreeListView";
      this._treeView.OptionsBehavior.AllowCopyToClipboard = false;
      this._treeView.OptionsBehavior.AllowRecursiveNodeChecking = true;
      this._treeView.OptionsBehavior.AutoPopulateColumns = false;
      this._treeView.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
      this._treeView.OptionsBehavior.Editable = false;
      this._treeView.OptionsBehavior.PopulateServiceColumns = true;
      this._treeView.OptionsBehavior.ReadOnly = true;
      this._treeView.OptionsCustomization.AllowBandMoving = false;
      this._treeView.OptionsCustomization.AllowBandResizing = false;
      this._treeView.OptionsCustomization.AllowColumnMoving = false;
      this._treeView.OptionsCustomization.AllowColumnResizing = false;
      this._treeView.OptionsCustomization.AllowQuickHideColumns = false;
      this._treeView.OptionsCustomization.ShowBandsInCustomizationForm = false;
      this._treeView.OptionsFilter.AllowFilterEditor = false;
      this._treeView.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
      this._treeView.OptionsLayout.AddNewColumns = false;
      this._treeView.OptionsMenu.EnableColumnMenu = false;
      this._treeView.OptionsMenu.EnableFooterMenu = false;
      this._treeView.OptionsMenu.ShowAutoFilterRowItem = false;
      this._treeView.OptionsNavigation.AutoMoveRowFocus = true;
      this._treeView.OptionsNavigation.UseTabKey = true;
      this._treeView.OptionsSelection.EnableAppearanceFocusedCell = false;
      this._treeView.OptionsSelection.EnableAppearanceFocusedRow = false;
      this._treeView.OptionsView.AllowGlyphSkinning = true;
      this._treeView.OptionsView.AllowHtmlDrawHeaders = true;
      this._treeView.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
      this._treeView.OptionsView.ShowBandsMode = DefaultBoolean.False;
      this._treeView.OptionsView.ShowCheckBoxes = true;
      this._treeView.OptionsView.ShowColumns = false;
      this._treeView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
      this._treeView.OptionsView.ShowHorzLines = false;
      this._treeView.OptionsView.ShowIndicator = false;
      this._treeView.OptionsView.ShowVertLines = false;
      this._treeView.ParentFieldName = "ParentId";
      this._treeView.PreviewFieldName = "Preview";
      this._treeView.Size = new Size(401, 288);
      this._treeView.TabIndex = 0;
      //
      // _textColumn
      //
      this._textColumn.Caption = "Text";
      this._textColumn.FieldName = "Text";
      this._textColumn.MinWidth = 32;
      this._textColumn.Name = "_textColumn";
      this._textColumn.Visible = true;
      this._textColumn.VisibleIndex = 0;
      //
      // GarvanexComponentTree
      //
      this.Appearance.BackColor = SystemColors.Control;
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._treeView);
      this.Name = "GarvanexComponentTree";
      this.Size = new Size(401, 288);
      ((ISupportInitialize)(this._treeView)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
