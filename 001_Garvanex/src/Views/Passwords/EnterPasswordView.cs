/*
 * Builds the WinForms dialog view for the enter-password view model. The designer code creates a
 * header, a scrollable area holding a single masked text box, and a footer with Cancel and OK
 * buttons. When a view model is bound, its heading, password value, description and commands are
 * wired to those controls, along with two error presenters. Unbinding clears the collected
 * bindings. The OK and Cancel buttons are also exposed as the dialog's accept and cancel buttons.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using System;
using System.Windows.Forms;

namespace Garvanex.Views.Passwords
{
    public class EnterPasswordView : GarvanexXtraView, IDialogView
    {
        #region Components

        private System.ComponentModel.IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexScrollableControl _container;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _cancelButton;
        protected GarvanexSimpleButton _okButton;
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _pass;
        #endregion

        #region Constructors

        public EnterPasswordView()
        {
            InitializeComponent();

            // Declares the view model type this view expects; the binding handler below casts to
            // it.
            ViewModelType = typeof(EnterPasswordDialogViewModel);
            ViewModelBinding += EnterPasswordView_ViewModelBinding;
            ViewModelUnbinding += EnterPasswordView_ViewModelUnbinding;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns null when the bound view model does not implement IDialogViewModel.
        /// </summary>
        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel as IDialogViewModel; }
        }

        #endregion

        #region IDialogView Members

        public IButtonControl AcceptButton
        {
            get { return _okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        #endregion
        #region Event handlers (View)

        void EnterPasswordView_ViewModelBinding(object sender, System.EventArgs e)
        {
            // The direct cast throws if a view model of a different type is bound.
            var viewModel = (EnterPasswordDialogViewModel)ViewModel;
            ControlBindings.AddOneWayBinding(_header, x => x.Text, viewModel, x => x.Heading);
            // A two-way binding, so typing updates Pass.Value and model changes show in the box.
            ControlBindings.AddBinding(_pass.TextEdit, x => x.EditValue, viewModel, x => x.Pass.Value);
            // The description line is visible only while the model supplies a non-null
            // description, which matches the view model turning empty text into null.
            ControlBindings.AddOneWayBinding(_pass, x => x.IsDescriptionVisible, viewModel, x => x.Pass.Description, x => x != null);
            ControlBindings.AddOneWayBinding(_pass, x => x.Description, viewModel, x => x.Pass.Description);

            ControlBindings.AddCommandBinding(_okButton, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);

            // Stores the text box caption under the "Value" key of the Pass property's field
            // names.
            viewModel.Pass.FieldNames["Value"] = _pass.Caption;

            ControlBindings.Register(new Garvanex.Controls.Helpers.DxPropertyErrorManager(this) { DataSource = viewModel, });
            ControlBindings.Register(new Garvanex.Controls.Helpers.ValidationErrorUiInformer(this) { DataSource = viewModel, });
        }

        void EnterPasswordView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            // Clears everything collected on ControlBindings in the binding handler, so rebinding
            // starts from an empty set.
            ControlBindings.Clear();
        }

        #endregion

        #region Component initialization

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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(EnterPasswordView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            _cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            _okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._pass = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            this._container.Panel.SuspendLayout();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.ControlPanel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.DrawLine = new System.Nullable<bool>(true);
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading;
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
            this._footer.Panel.Controls.Add(this.RightCommandPanel);
            this._footer.Panel.Name = "Panel";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._cancelButton);
            this.RightCommandPanel.Controls.Add(this._okButton);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._okButton.Name = "_okButton";
            this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _container
            // 
            resources.ApplyResources(this._container, "_container");
            this._container.BackColor = System.Drawing.Color.Transparent;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Fill;
            this._container.Name = "_container";
            // 
            // _container.Panel
            // 
            this._container.Panel.Controls.Add(this._table);
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._pass, 0, 0);
            this._table.Name = "_table";
            // 
            // _pass
            // 
            resources.ApplyResources(this._pass, "_pass");
            this._pass.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._pass.IsDescriptionVisible = false;
            this._pass.Name = "_pass";
            this._pass.TextEditProperties.AutoHeight = ((bool)(resources.GetObject("_pass.TextEditProperties.AutoHeight")));
            this._pass.TextEditProperties.NullValuePrompt = resources.GetString("_pass.TextEditProperties.NullValuePrompt");
            this._pass.TextEditProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_pass.TextEditProperties.NullValuePromptShowForEmptyValue")));
            this._pass.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // EnterPasswordView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._container);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "EnterPasswordView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            this._container.Panel.ResumeLayout(false);
            this._container.Panel.PerformLayout();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
