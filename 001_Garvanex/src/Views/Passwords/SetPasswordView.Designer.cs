using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Controls.Controls;

namespace Garvanex.Views.Passwords
{
    public class SetPasswordView : GarvanexXtraView, IDialogView
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexScrollableControl _container;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _cancelButton;
        protected GarvanexSimpleButton _okButton;
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _pass2;
        private GarvanexTextBox _pass1;
        private GarvanexTextBox _pass;
        private GarvanexTextBox _hint;
        private GarvanexLabel _description;

        public SetPasswordView()
        {
            InitializeComponent();
            _pass.TextEdit.ShowToolTips = true;
            ViewModelType = typeof(SetPasswordDialogViewModel);
            ViewModelBinding += SetPasswordView_ViewModelBinding;
            ViewModelUnbinding += SetPasswordView_ViewModelUnbinding;
        }

        /// <summary>
        /// Готовит привязки модели к контролам.
        /// </summary>       
        private void SetPasswordView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = (SetPasswordDialogViewModel)ViewModel;

            ControlBindings
                .AddBinding(_header, x => x.Text, viewModel, x => x.Heading)
                .AddBinding(_description, x => x.Text, viewModel, x => x.Description.Value)
                .AddBinding(_description, x => x.Visible, viewModel, x => x.Description.IsApplicable)

                .AddBinding(_pass, x => x.Visible, viewModel, x => x.ExistingPass.IsApplicable)
                .AddBinding(_pass.TextEdit, x => x.EditValue, viewModel, x => x.ExistingPass.Value)

                .AddBinding(_pass1.TextEdit, x => x.EditValue, viewModel, x => x.Pass1.Value)
                .AddOneWayBinding(_pass1.DescriptionLabel, x => x.Text, viewModel, x => x.Pass1.Description)
                .AddOneWayBinding(_pass1, x => x.IsDescriptionVisible, viewModel, x => x.Pass1.Description, x => x != null)
                .AddBinding(_pass2.TextEdit, x => x.EditValue, viewModel, x => x.Pass2.Value)

                .AddBinding(_hint.TextEdit, x => x.EditValue, viewModel, x => x.Hint.Value)
                .AddBinding(_pass.TextEdit, x => x.ToolTip, viewModel, x => x.ExistingPass.Hint)
                .AddNotifyPropertyChangedBinding(_hint.TextEdit.Properties, x => x.MaxLength, viewModel.Hint, x => x.MaxLength)

                .AddCommandBinding(_okButton, viewModel.OkCommand, flags: BindingOptions.UpdateVisibilityAndEnability)
                .AddCommandBinding(_cancelButton, viewModel.CancelCommand, flags: BindingOptions.UpdateVisibilityAndEnability);

            // Заголовки для полей вводов.
            viewModel.ExistingPass.FieldNames["Value"] = _pass.Caption;
            viewModel.Pass1.FieldNames["Value"] = _pass1.Caption;
            viewModel.Pass2.FieldNames["Value"] = _pass2.Caption;
            viewModel.Hint.FieldNames["Value"] = _hint.Caption;

            // Регистрация обработки ошибок валидации.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
            ControlBindings.Register(new ValidationErrorUiInformer(this) { DataSource = ViewModel });
        }

        /// <summary>
        /// Отменяет привязки модели.
        /// </summary>      
        private void SetPasswordView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Очищаем все привязки.
            ControlBindings.Clear();
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPasswordView));
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._hint = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._pass2 = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._pass1 = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._pass = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._container.Panel.SuspendLayout();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._hint.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass2.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass1.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.DrawLine = true;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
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
            this._container.Panel.Controls.Add(this._table);
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._hint, 0, 4);
            this._table.Controls.Add(this._pass2, 0, 3);
            this._table.Controls.Add(this._pass1, 0, 2);
            this._table.Controls.Add(this._pass, 0, 1);
            this._table.Controls.Add(this._description, 0, 0);
            this._table.Name = "_table";
            // 
            // _hint
            // 
            resources.ApplyResources(this._hint, "_hint");
            this._hint.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._hint.IsDescriptionVisible = false;
            this._hint.Name = "_hint";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this._hint.TextEditProperties)).AutoHeight = ((bool)(resources.GetObject("_hint.TextEditProperties.AutoHeight")));
            this._hint.TextEditProperties.NullValuePrompt = resources.GetString("_hint.TextEditProperties.NullValuePrompt");
            this._hint.TextEditProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_hint.TextEditProperties.NullValuePromptShowForEmptyValue")));
            // 
            // _pass2
            // 
            resources.ApplyResources(this._pass2, "_pass2");
            this._pass2.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._pass2.IsDescriptionVisible = false;
            this._pass2.Name = "_pass2";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this._pass2.TextEditProperties)).AutoHeight = ((bool)(resources.GetObject("_pass2.TextEditProperties.AutoHeight")));
            this._pass2.TextEditProperties.NullValuePrompt = resources.GetString("_pass2.TextEditProperties.NullValuePrompt");
            this._pass2.TextEditProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_pass2.TextEditProperties.NullValuePromptShowForEmptyValue")));
            this._pass2.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _pass1
            // 
            resources.ApplyResources(this._pass1, "_pass1");
            this._pass1.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._pass1.IsDescriptionVisible = false;
            this._pass1.Name = "_pass1";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this._pass1.TextEditProperties)).AutoHeight = ((bool)(resources.GetObject("_pass1.TextEditProperties.AutoHeight")));
            this._pass1.TextEditProperties.NullValuePrompt = resources.GetString("_pass1.TextEditProperties.NullValuePrompt");
            this._pass1.TextEditProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_pass1.TextEditProperties.NullValuePromptShowForEmptyValue")));
            this._pass1.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _pass
            // 
            resources.ApplyResources(this._pass, "_pass");
            this._pass.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._pass.IsDescriptionVisible = false;
            this._pass.Name = "_pass";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)(this._pass.TextEditProperties)).AutoHeight = ((bool)(resources.GetObject("_pass.TextEditProperties.AutoHeight")));
            this._pass.TextEditProperties.NullValuePrompt = resources.GetString("_pass.TextEditProperties.NullValuePrompt");
            this._pass.TextEditProperties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_pass.TextEditProperties.NullValuePromptShowForEmptyValue")));
            this._pass.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            this._description.Name = "_description";
            // 
            // SetPasswordView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._container);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "SetPasswordView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._container.Panel.ResumeLayout(false);
            this._container.Panel.PerformLayout();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._hint.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass2.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass1.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region BindableContainer

        public IDialogViewModel DialogViewModel { get { return ViewModel as IDialogViewModel; } }

        public IButtonControl AcceptButton
        {
            get { return _okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        #endregion
    }
}
