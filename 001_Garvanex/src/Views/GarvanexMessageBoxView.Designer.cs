namespace Garvanex.Views
{
    partial class GarvanexMessageBoxView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarvanexMessageBoxView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._button1 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._button2 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._button3 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._leftBottomPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._neverShowAgain = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._simpleInfo = new Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton();
            this._header = new Garvanex.Controls.Controls.GarvanexLabel();
            this._info = new Garvanex.Controls.Controls.GarvanexLabel();
            this._stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._leftBottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._neverShowAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 0);
            this._bottomTableLayout.Controls.Add(this._leftBottomPanel, 0, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._button1);
            this.RightCommandPanel.Controls.Add(this._button2);
            this.RightCommandPanel.Controls.Add(this._button3);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _button1
            // 
            resources.ApplyResources(this._button1, "_button1");
            this._button1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._button1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._button1.Name = "_button1";
            this._button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _button2
            // 
            resources.ApplyResources(this._button2, "_button2");
            this._button2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._button2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._button2.Name = "_button2";
            this._button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _button3
            // 
            resources.ApplyResources(this._button3, "_button3");
            this._button3.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._button3.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._button3.Name = "_button3";
            this._button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _leftBottomPanel
            // 
            resources.ApplyResources(this._leftBottomPanel, "_leftBottomPanel");
            this._leftBottomPanel.Controls.Add(this._neverShowAgain);
            this._leftBottomPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            this._leftBottomPanel.Name = "_leftBottomPanel";
            // 
            // _neverShowAgain
            // 
            this._neverShowAgain.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._neverShowAgain.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(this._neverShowAgain, "_neverShowAgain");
            this._neverShowAgain.Name = "_neverShowAgain";
            this._neverShowAgain.Properties.AutoWidth = true;
            this._neverShowAgain.Properties.Caption = resources.GetString("_neverShowAgain.Properties.Caption");
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = global::Garvanex.Images.bg_150_alert;
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
            this._panel.Controls.Add(this._table);
            this._panel.Controls.Add(this._footer);
            this._panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._simpleInfo, 2, 1);
            this._table.Controls.Add(this._header, 1, 1);
            this._table.Controls.Add(this._info, 1, 2);
            this._table.Name = "_table";
            // 
            // _simpleInfo
            // 
            this._simpleInfo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._simpleInfo.DialogResult = System.Windows.Forms.DialogResult.None;
            resources.ApplyResources(this._simpleInfo, "_simpleInfo");
            this._simpleInfo.Name = "_simpleInfo";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            this._header.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            this._header.Name = "_header";
            // 
            // _info
            // 
            this._info.AllowHtmlString = true;
            resources.ApplyResources(this._info, "_info");
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._info.Name = "_info";
            this._info.OpenHyperlinks = true;
            // 
            // _stripe
            // 
            resources.ApplyResources(this._stripe, "_stripe");
            this._stripe.LineWidth = 5;
            this._stripe.Name = "_stripe";
            this._stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // GarvanexMessageBoxView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._stripe);
            this.Name = "GarvanexMessageBoxView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._leftBottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._neverShowAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.UserControls.GarvanexStripe _stripe;
        private Garvanex.Controls.Controls.GarvanexPanel _panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _button1;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _button2;
        private Garvanex.Controls.Controls.GarvanexLabel _header;
        private Garvanex.Controls.Controls.GarvanexLabel _info;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _button3;
        private Controls.UserControls.GarvanexSimpleInfoImageButton _simpleInfo;
        private Controls.Layouts.GarvanexFlowLayoutPanel _leftBottomPanel;
        private Controls.Controls.GarvanexCheckEdit _neverShowAgain;
    }
}
