/*
 * Shows a message box whose content comes from a GarvanexMessageBoxViewModel: a header, an info
 * text, an image, up to three command buttons, a never-ask-again checkbox and an optional details
 * control that the user can expand. Bindings are added when a view model binds, and all of them
 * are cleared when it unbinds, so the controls follow the model only while it is bound. The three
 * buttons share one command and are told apart by the values 0, 1 and 2. The default and cancel
 * buttons are picked by those same indexes. The dialog-result interface members pass straight
 * through to the bound view model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;

namespace Garvanex.Views
{
    /// <summary>
    /// Message box view for a GarvanexMessageBoxViewModel. Once bound, the texts, buttons, warning
    /// look and "never ask again" checkbox all follow the view model.
    /// </summary>
    public class GarvanexMessageBoxView3 : GarvanexXtraView, IDialogView, IDefaultDialogResultProvider
    {
        #region Private members

        /// <summary>
        /// Components owned by this view; they are released in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        private GarvanexStripe _stripe;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _button1;
        protected GarvanexSimpleButton _button2;
        private GarvanexLabel _header;
        private GarvanexLabel _info;
        protected GarvanexSimpleButton _button3;
        private GarvanexSimpleInfoImageButton _simpleInfo;
        private GarvanexFlowLayoutPanel _leftBottomPanel;
        private GarvanexCheckEdit _neverShowAgain;
        /// <summary>
        /// Hosts the optional details control; its Visible state is what the _more button toggles.
        /// </summary>
        private PlaceHolderView _placeHolder;
        protected GarvanexSimpleButton _more;

        /// <summary>
        /// Starts as true, matching the DefaultValue attribute on ShowExpand; when false, _more
        /// stays hidden even if a details control is present.
        /// </summary>
        private bool _showExpand = true;

        #endregion

        #region Constructors

        public GarvanexMessageBoxView3()
        {
            InitializeComponent();
            ViewModelType = typeof (GarvanexMessageBoxViewModel);
            
            ViewModelBinding += GarvanexMessageBoxView3_ViewModelBinding;
            ViewModelUnbinding += GarvanexMessageBoxView3_ViewModelUnbinding;

            // The placeholder's add and remove events keep _more in step whenever DetailsControl
            // is set or cleared.
            _placeHolder.ControlAdded += _placeHolder_ControlAdded;
            _placeHolder.ControlRemoved += _placeHolder_ControlRemoved;
            _more.Click += _more_Click;
        }

        #endregion

        /// <summary>
        /// Passes straight to the placeholder: null removes the current details control, and
        /// setting a new control while another is present throws, so clear it first.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control DetailsControl
        {
            get { return _placeHolder.Control; }
            set { _placeHolder.Control = value; }
        }

        [DefaultValue(true)]
        public bool ShowExpand
        {
            get { return _showExpand; }
            set
            {
                _showExpand = value;
                UpdateMore();
            }
        }

        private void _more_Click(object sender, EventArgs e)
        {
            // Flips details visibility, then refreshes the button so its text matches the new
            // state.
            _placeHolder.Visible = !_placeHolder.Visible;
            UpdateMore();
        }

        private void _placeHolder_ControlRemoved(object sender, ControlEventArgs e)
        {
            UpdateMore();
        }

        private void _placeHolder_ControlAdded(object sender, ControlEventArgs e)
        {
            UpdateMore();
        }

        /// <summary>
        /// Recomputes _more from current state, e.g. ShowExpand true with no details control hides
        /// it; once a control is added, it shows, and its text tracks whether the details are
        /// visible.
        /// </summary>
        private void UpdateMore()
        {
            _more.Text = _placeHolder.Visible ? Garvanex.Properties.Resources.GarvanexMessageBoxView2_Visible_Text : Garvanex.Properties.Resources.GarvanexMessageBoxView2_NonVisible_Text;

            _more.Visible = _showExpand && _placeHolder.Control != null;
        }

        private void GarvanexMessageBoxView3_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Drops every binding added in the binding handler so nothing keeps following the old
            // view model.
            ControlBindings.Clear();
        }

        private void GarvanexMessageBoxView3_ViewModelBinding(object sender, EventArgs e)
        {
            ControlBindings.AddBinding(_panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image);
            ControlBindings.AddBinding(_header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header);
            ControlBindings.AddBinding(_info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info);

            ControlBindings.AddCommandBinding(_simpleInfo, GarvanexMessageBoxViewModel.InfoCommand);

            // Warning mode switches the stripe and header to warning styles; any other mode
            // restores the defaults, so leaving Warning undoes them.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Mode, delegate(GarvanexMessageBoxView3 view, GarvanexMessageBoxViewModel model)
                {
                    if (model.Mode == GarvanexMessageBoxViewModel.MessageBoxMode.Warning)
                    {
                        _stripe.StripeKind = StripeKind.Warning;
                        _header.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2Warning;
                    }
                    else
                    {
                        _stripe.StripeKind = StripeKind.Default;
                        _header.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2;
                    }
                });

            // All three buttons use the same command; the trailing 0, 1 and 2 tell them apart and
            // match the indexes GetButton uses.
            ControlBindings.AddCommandBinding(_button1, GarvanexMessageBoxViewModel.Command, BindingOptions.Default, 0);
            ControlBindings.AddCommandBinding(_button2, GarvanexMessageBoxViewModel.Command, BindingOptions.Default, 1);
            ControlBindings.AddCommandBinding(_button3, GarvanexMessageBoxViewModel.Command, BindingOptions.Default, 2);


            ControlBindings.AddBinding(_button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text);
            ControlBindings.AddBinding(_button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text);
            ControlBindings.AddBinding(_button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text);

            // Focuses the button at DefaultButtonIndex whenever that value changes; a negative
            // index gives null, so no button becomes the active control.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, delegate(GarvanexMessageBoxView3 view, GarvanexMessageBoxViewModel model)
            {
                var button = GetButton(GarvanexMessageBoxViewModel.DefaultButtonIndex);
                ActiveControl = button;
            });

            // The checkbox value follows IsNeverAskAgainChecked, and the checkbox is shown only
            // while IsBypassAllowed is true.
            ControlBindings.AddBinding(_neverShowAgain, x => x.EditValue, GarvanexMessageBoxViewModel, x => x.IsNeverAskAgainChecked);
            ControlBindings.AddBinding(_neverShowAgain, x => x.Visible, GarvanexMessageBoxViewModel, x => x.IsBypassAllowed);
        }

        /// <summary>
        /// Typed access to ViewModel; the members below that read through it need a bound view
        /// model.
        /// </summary>
        public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel
        {
            get { return (GarvanexMessageBoxViewModel) ViewModel; }
        }

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return (IDialogViewModel) ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            // Always null: this view names no accept button.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get
            {
                // An unbound view reports no cancel button; a bound one maps CancelButtonIndex 0,
                // 1 or 2 to _button1, _button2 or _button3.
                return IsBound ? GetButton(GarvanexMessageBoxViewModel.CancelButtonIndex) : null;
            }
        }

        /// <summary>
        /// A negative index such as -1 returns null, meaning no button; 0 to 2 select _button1 to
        /// _button3 in that order.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton GetButton(int index)
        {
            if (index < 0) return null;
            return new[] {_button1, _button2, _button3}[index];
        }

        #region ViewModelDefaultResult

        /// <summary>
        /// These interface members do no work of their own and forward to the bound view model.
        /// </summary>
        string IDefaultDialogResultProvider.Id
        {
            get { return GarvanexMessageBoxViewModel.Id; }
        }

        bool IDefaultDialogResultProvider.IsBypass
        {
            get { return GarvanexMessageBoxViewModel.IsBypass; }
        }

        bool IDefaultDialogResultProvider.IsBypassed
        {
            get { return GarvanexMessageBoxViewModel.IsBypassed; }
        }

        DialogResult IDefaultDialogResultProvider.DialogResult
        {
            get { return GarvanexMessageBoxViewModel.DialogResult; }
        }

        bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
        {
            return GarvanexMessageBoxViewModel.Apply(dialogResult);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a stripe and a panel holding the table (header, info, details
        /// placeholder and _more in column 1, info button beside the header) and a footer with the
        /// checkbox on the left and the three buttons on the right.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof (GarvanexMessageBoxView3));
            _footer = new GarvanexViewFooterControl();
            _bottomTableLayout = new GarvanexTableLayoutPanel();
            RightCommandPanel = new GarvanexFlowLayoutPanel();
            _button1 = new GarvanexSimpleButton();
            _button2 = new GarvanexSimpleButton();
            _button3 = new GarvanexSimpleButton();
            _leftBottomPanel = new GarvanexFlowLayoutPanel();
            _neverShowAgain = new GarvanexCheckEdit();
            _panel = new GarvanexPanel();
            _table = new GarvanexTableLayoutPanel();
            _simpleInfo = new GarvanexSimpleInfoImageButton();
            _more = new GarvanexSimpleButton();
            _placeHolder = new PlaceHolderView();
            _info = new GarvanexLabel();
            _header = new GarvanexLabel();
            _stripe = new GarvanexStripe();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            _leftBottomPanel.SuspendLayout();
            ((ISupportInitialize) _neverShowAgain.Properties).BeginInit();
            ((ISupportInitialize) _panel).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = Color.WhiteSmoke;
            _footer.Panel.Controls.Add(_bottomTableLayout);
            _footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(_bottomTableLayout, "_bottomTableLayout");
            _bottomTableLayout.BackColor = Color.Transparent;
            _bottomTableLayout.Controls.Add(RightCommandPanel, 1, 0);
            _bottomTableLayout.Controls.Add(_leftBottomPanel, 0, 0);
            _bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(RightCommandPanel, "RightCommandPanel");
            RightCommandPanel.Controls.Add(_button1);
            RightCommandPanel.Controls.Add(_button2);
            RightCommandPanel.Controls.Add(_button3);
            RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle1;
            RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _button1
            // 
            resources.ApplyResources(_button1, "_button1");
            _button1.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button1.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
            _button1.Name = "_button1";
            _button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _button2
            // 
            resources.ApplyResources(_button2, "_button2");
            _button2.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button2.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
            _button2.Name = "_button2";
            _button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _button3
            // 
            resources.ApplyResources(_button3, "_button3");
            _button3.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button3.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
            _button3.Name = "_button3";
            _button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _leftBottomPanel
            // 
            resources.ApplyResources(_leftBottomPanel, "_leftBottomPanel");
            _leftBottomPanel.Controls.Add(_neverShowAgain);
            _leftBottomPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle1;
            _leftBottomPanel.Name = "_leftBottomPanel";
            // 
            // _neverShowAgain
            // 
            _neverShowAgain.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _neverShowAgain.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Default;
            resources.ApplyResources(_neverShowAgain, "_neverShowAgain");
            _neverShowAgain.Name = "_neverShowAgain";
            _neverShowAgain.Properties.AutoWidth = true;
            _neverShowAgain.Properties.Caption = resources.GetString("_neverShowAgain.Properties.Caption");
            // 
            // _panel
            // 
            resources.ApplyResources(_panel, "_panel");
            _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _panel.ContentImage = Images.bg_150_alert;
            _panel.ContentImageAlignment = ContentAlignment.TopLeft;
            _panel.ContentImageOffset = new Point(-25, 15);
            _panel.Controls.Add(_table);
            _panel.Controls.Add(_footer);
            _panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = Color.Transparent;
            _table.Controls.Add(_simpleInfo, 2, 1);
            _table.Controls.Add(_more, 1, 4);
            _table.Controls.Add(_placeHolder, 1, 3);
            _table.Controls.Add(_info, 1, 2);
            _table.Controls.Add(_header, 1, 1);
            _table.Name = "_table";
            // 
            // _simpleInfo
            // 
            _simpleInfo.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = Style.EditorCaption;
            _simpleInfo.DialogResult = DialogResult.None;
            resources.ApplyResources(_simpleInfo, "_simpleInfo");
            _simpleInfo.Name = "_simpleInfo";
            // 
            // _more
            // 
            resources.ApplyResources(_more, "_more");
            _more.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _more.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
            _more.Name = "_more";
            _more.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _placeHolder
            // 
            resources.ApplyResources(_placeHolder, "_placeHolder");
            _placeHolder.Name = "_placeHolder";
            // 
            // _info
            // 
            _info.AllowHtmlString = true;
            resources.ApplyResources(_info, "_info");
            _info.GarvanexControlProperties.ControlStyle = ControlStyleKind.AutoHeightLabelStyle;
            _info.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Default;
            _info.Name = "_info";
            _info.OpenHyperlinks = true;
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            _header.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _header.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2;
            _header.Name = "_header";
            // 
            // _stripe
            // 
            resources.ApplyResources(_stripe, "_stripe");
            _stripe.LineWidth = 5;
            _stripe.Name = "_stripe";
            _stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // GarvanexMessageBoxView3
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_panel);
            Controls.Add(_stripe);
            Name = "GarvanexMessageBoxView3";
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            _leftBottomPanel.ResumeLayout(false);
            ((ISupportInitialize) _neverShowAgain.Properties).EndInit();
            ((ISupportInitialize) _panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
