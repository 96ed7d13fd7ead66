using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Components;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;

namespace Garvanex.Views
{
    public class GarvanexSimpleInfoView : GarvanexXtraView, IDialogView
    {
        private IContainer components = null;

        private GarvanexPanel _bottomPanel;
        private GarvanexViewHeaderControl _header;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _tableLayout;
        private GarvanexLabel _heading;
        private GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _ok;
        private Panel panel1;
        private Panel panel2;
        private GarvanexLabel _content;
        private ScrollBarWrapper scrollBarWrapper1;

        public GarvanexSimpleInfoView()
        {
            InitializeComponent();

            ViewModelType = typeof(GarvanexSimpleInfoViewModel);

            _content.HtmlImages = UiGlobals.ImageStore32.ImageCollection;
        }

        #region private properties and methods

        public GarvanexSimpleInfoViewModel GarvanexSimpleInfoViewModel
        {
            get
            {
                return (GarvanexSimpleInfoViewModel)ViewModel;
            }
        }

        #endregion private properties and methods

        #region IDialogView implementation

        Garvanex.Infrastructure.Bindings.IDialogViewModel Garvanex.Infrastructure.Bindings.IDialogView.DialogViewModel
        {
            get
            {
                return (Garvanex.Infrastructure.Bindings.IDialogViewModel)ViewModel;
            }
        }

        #endregion IDialogView implementation

        #region GarvanexControl implementation

        public IButtonControl AcceptButton
        {
            get
            {
                return _ok;
            }
        }

        public IButtonControl CancelButton
        {
            get
            {
                return _ok;
            }
        }

        #endregion GarvanexControl implementation

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddActionBinding(this, GarvanexSimpleInfoViewModel, (view, model) =>
            {
                view._content.Text = UiGlobals.ImageStore32.Contains(model.ImageType)
                     ? string.Format("{0} {1}", DxHtmlTools.AppendImageTag(string.Empty, model.ImageType, DxHtmlTools.ImageVerticalAlignment.Bottom), DxHtmlTools.EscapeHtmlTags(model.Text))
                     : DxHtmlTools.EscapeHtmlTags(model.Text);

                view._heading.Text = model.Heading;
            });
        }

        #region component designer generated code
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarvanexSimpleInfoView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._bottomPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._tableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._heading = new Garvanex.Controls.Controls.GarvanexLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._content = new Garvanex.Controls.Controls.GarvanexLabel();
            this.scrollBarWrapper1 = new Garvanex.Controls.Components.ScrollBarWrapper();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._tableLayout.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.DrawLine = true;
            this._header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Stripe;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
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
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._ok);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle1;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Button;
            this._ok.Name = "_ok";
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _bottomPanel
            // 
            resources.ApplyResources(this._bottomPanel, "_bottomPanel");
            this._bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._bottomPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._bottomPanel.Name = "_bottomPanel";
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = Images.bg_150_info;
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
            this._panel.Controls.Add(this._tableLayout);
            this._panel.Name = "_panel";
            // 
            // _tableLayout
            // 
            resources.ApplyResources(this._tableLayout, "_tableLayout");
            this._tableLayout.BackColor = System.Drawing.Color.Transparent;
            this._tableLayout.Controls.Add(this._heading, 1, 1);
            this._tableLayout.Controls.Add(this.panel1, 1, 3);
            this._tableLayout.Name = "_tableLayout";
            // 
            // _heading
            // 
            resources.ApplyResources(this._heading, "_heading");
            this._heading.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            this._heading.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2;
            this._heading.Cursor = System.Windows.Forms.Cursors.Default;
            this._heading.Name = "_heading";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this._content);
            this.panel2.Name = "panel2";
            // 
            // _content
            // 
            this._content.AllowHtmlString = true;
            this._content.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this._content, "_content");
            this._content.GarvanexControlProperties.ControlStyle = ControlStyleKind.AutoHeightLabelStyle;
            this._content.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.EditorCaption;
            this._content.Name = "_content";
            // 
            // GarvanexSimpleInfoView
            // 
            this.scrollBarWrapper1.Control = this.panel2;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Controls.Add(this._bottomPanel);
            this.DoubleBuffered = true;
            this.Name = "GarvanexSimpleInfoView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._tableLayout.ResumeLayout(false);
            this._tableLayout.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
