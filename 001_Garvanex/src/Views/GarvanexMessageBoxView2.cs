/*
 * Shows a message-style dialog with a header, a details text, an info button and three command
 * buttons, all driven by a message-box view model. BindViewModel connects captions, texts and
 * commands to the model, and action bindings react when Info, Mode or DefaultButtonIndex change.
 * The details panel, the expand button and ShowExpandButton share visibility state. Clicking the
 * expand button flips the details panel, and the panel's VisibleChanged handler then swaps the
 * button caption. UnbindViewModel drops every binding, and a context menu on the details label
 * copies its text.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Properties;

namespace Garvanex.Views {
  public class GarvanexMessageBoxView2 : GarvanexXtraView, IDialogView {
    private IContainer components;
    private GarvanexStripe _stripe;
    private GarvanexPanel _panel;
    private GarvanexTableLayoutPanel _table;
    private GarvanexViewFooterControl _footer;
    protected internal GarvanexTableLayoutPanel _bottomTableLayout;
    protected GarvanexFlowLayoutPanel RightCommandPanel;
    protected GarvanexSimpleButton _button1;
    protected GarvanexSimpleButton _button2;
    protected GarvanexSimpleButton _button3;
    private GarvanexSimpleInfoImageButton _simpleInfo;
    protected GarvanexSimpleButton _more;
    private PopupMenu _infoMenu;
    private BarButtonItem _copyToClipbard;
    private BarManager _barManager;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private GarvanexScrollableControl _scrollable;
    private GarvanexLabel _info;
    private GarvanexScrollableControl _headerScrollable;
    private GarvanexLabel _header;
    /// <summary>
    /// Starts true, so the Info binding offers the expand button for non-blank details rather than
    /// showing them directly.
    /// </summary>
    private bool _showExpandButton = true;

    public GarvanexMessageBoxView2() {
      InitializeComponent();
      ViewModelType = typeof(GarvanexMessageBoxViewModel);
      // Subscribed before any binding runs, so the expander caption follows every visibility
      // change, including those made by the Info binding and the ShowExpandButton setter.
      _scrollable.VisibleChanged += _scrollable_VisibleChanged;
      _more.Click += _more_Click;
    }

    /// <summary>
    /// A plain cast: it gives null before a model is set and throws if the model is of another
    /// type.
    /// </summary>
    public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel {
      get { return (GarvanexMessageBoxViewModel)ViewModel; }
    }

    public bool ShowExpandButton {
      get { return _showExpandButton; }
      set {
        if (!PropertyChangedNotifier.SetField( ref _showExpandButton, value ))
          return;
        // Without the expander, non-blank details are shown at once. With it, the details start
        // collapsed, and the expander is offered as the Info binding offers it. This runs only
        // when the value actually changes.
        _scrollable.Visible = !_showExpandButton && !string.IsNullOrWhiteSpace( _info.Text );
        _more.Visible = _showExpandButton && !string.IsNullOrWhiteSpace( _info.Text );
      }
    }

    IDialogViewModel IDialogView.DialogViewModel {
      get { return (IDialogViewModel)ViewModel; }
    }

    public IButtonControl AcceptButton {
      // No accept button is reported; the DefaultButtonIndex binding focuses the default button
      // instead.
      get { return null; }
    }

    public IButtonControl CancelButton {
      // Without a bound model there is no index to read, so null is returned; a negative
      // CancelButtonIndex also yields null through GetButton.
      get { return IsBound ? GetButton( GarvanexMessageBoxViewModel.CancelButtonIndex ) : null; }
    }

    protected override void BindViewModel() {
      ControlBindings.AddBinding( _panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image );
      ControlBindings.AddBinding( _header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header );
      ControlBindings.AddBinding( _info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info );
      ControlBindings.AddCommandBinding( _simpleInfo, GarvanexMessageBoxViewModel.InfoCommand, BindingOptions.InvokeOnly, null );

      // When the expander is enabled, the details visibility is left alone, so a panel the user
      // expanded stays expanded when Info changes.
      ControlBindings.AddActionBinding( this, GarvanexMessageBoxViewModel, x => x.Info, ( view2, model ) => {
        _more.Visible = _showExpandButton && !string.IsNullOrWhiteSpace( model.Info );
        if( !_showExpandButton ) _scrollable.Visible = !string.IsNullOrWhiteSpace( model.Info );
      });

      // Any mode other than Warning restores the default stripe and header style, so leaving
      // Warning mode resets both.
      ControlBindings.AddActionBinding( this, GarvanexMessageBoxViewModel, x => x.Mode, ( view, model ) => {
        if( model.Mode == GarvanexMessageBoxViewModel.MessageBoxMode.Warning ) {
          _stripe.StripeKind = StripeKind.Warning;
          _header.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2Warning;
        } else {
          _stripe.StripeKind = StripeKind.Default;
          _header.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2;
        }
      });

      // All three buttons invoke the same Command, each with its own argument 0, 1 or 2, matching
      // the order GetButton uses.
      ControlBindings.AddCommandBinding( _button1, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnly, 0 );
      ControlBindings.AddCommandBinding( _button2, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnly, 1 );
      ControlBindings.AddCommandBinding( _button3, GarvanexMessageBoxViewModel.Command, BindingOptions.InvokeOnly, 2 );
      ControlBindings.AddBinding( _button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text );
      ControlBindings.AddBinding( _button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text );
      ControlBindings.AddBinding( _button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text );
      // The default button takes focus; an index of -1 makes GetButton return null, which clears
      // ActiveControl.
      ControlBindings.AddActionBinding( this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, ( view, model ) => {
        ActiveControl = GetButton( GarvanexMessageBoxViewModel.DefaultButtonIndex );
      });
    }

    protected override void UnbindViewModel() {
      ControlBindings.Clear();
    }

    private void _more_Click( object sender, EventArgs e ) {
      // Only the visibility flips here; the caption is updated by _scrollable_VisibleChanged.
      _scrollable.Visible = !_scrollable.Visible;
    }

    private void _scrollable_VisibleChanged( object sender, EventArgs e ) {
      _more.Text = _scrollable.Visible ? Resources.GarvanexMessageBoxView2_Visible_Text : Resources.GarvanexMessageBoxView2_NonVisible_Text;
    }

    private void CopyToClipboard_ItemClick( object sender, ItemClickEventArgs e ) {
      // Copies the text the label currently shows.
      Clipboard.SetText( _info.Text );
    }

    /// <summary>
    /// Maps 0, 1 and 2 to _button1, _button2 and _button3, so index 1 gives _button2; a negative
    /// index gives null, and 3 or more throws IndexOutOfRangeException.
    /// </summary>
    private SimpleButton GetButton( int index ) {
      if( index < 0 )
        return null;
      GarvanexSimpleButton[] buttons = { _button1, _button2, _button3 };
      return buttons[index];
    }

    protected override void Dispose( bool disposing ) {
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// _panel holds _table (header, details, info button, expander) and the footer with the three
    /// buttons; the stripe and bar dock controls sit on the view, and the bar manager attaches the
    /// copy menu to _info.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GarvanexMessageBoxView2 ) );
      this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
      this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
      this._button1 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._button2 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._button3 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
      this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this._headerScrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
      this._header = new Garvanex.Controls.Controls.GarvanexLabel();
      this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
      this._info = new Garvanex.Controls.Controls.GarvanexLabel();
      this._simpleInfo = new Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton();
      this._more = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
      this._infoMenu = new DevExpress.XtraBars.PopupMenu();
      this._copyToClipbard = new DevExpress.XtraBars.BarButtonItem();
      this._barManager = new DevExpress.XtraBars.BarManager();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this._footer.Panel.SuspendLayout();
      this._footer.SuspendLayout();
      this._bottomTableLayout.SuspendLayout();
      this.RightCommandPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
      this._panel.SuspendLayout();
      this._table.SuspendLayout();
      this._headerScrollable.Panel.SuspendLayout();
      this._headerScrollable.SuspendLayout();
      this._scrollable.Panel.SuspendLayout();
      this._scrollable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._infoMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._barManager)).BeginInit();
      this.SuspendLayout();
      // 
      // _footer
      // 
      resources.ApplyResources( this._footer, "_footer" );
      this._footer.Name = "_footer";
      // 
      // _footer.Panel
      // 
      resources.ApplyResources( this._footer.Panel, "_footer.Panel" );
      this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
      this._footer.Panel.Controls.Add( this._bottomTableLayout );
      this._footer.Panel.Name = "Panel";
      // 
      // _bottomTableLayout
      // 
      resources.ApplyResources( this._bottomTableLayout, "_bottomTableLayout" );
      this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
      this._bottomTableLayout.Controls.Add( this.RightCommandPanel, 1, 0 );
      this._bottomTableLayout.Name = "_bottomTableLayout";
      // 
      // RightCommandPanel
      // 
      resources.ApplyResources( this.RightCommandPanel, "RightCommandPanel" );
      this.RightCommandPanel.Controls.Add( this._button1 );
      this.RightCommandPanel.Controls.Add( this._button2 );
      this.RightCommandPanel.Controls.Add( this._button3 );
      this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
      this.RightCommandPanel.Name = "RightCommandPanel";
      // 
      // _button1
      // 
      resources.ApplyResources( this._button1, "_button1" );
      this._button1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
      this._button1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._button1.Name = "_button1";
      this._button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
      // 
      // _button2
      // 
      resources.ApplyResources( this._button2, "_button2" );
      this._button2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
      this._button2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._button2.Name = "_button2";
      this._button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
      // 
      // _button3
      // 
      resources.ApplyResources( this._button3, "_button3" );
      this._button3.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
      this._button3.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._button3.Name = "_button3";
      this._button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
      // 
      // _panel
      // 
      resources.ApplyResources( this._panel, "_panel" );
      this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._panel.ContentImage = global::Garvanex.Images.bg_150_alert;
      this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
      this._panel.ContentImageOffset = new System.Drawing.Point( -25, 15 );
      this._panel.Controls.Add( this._table );
      this._panel.Controls.Add( this._footer );
      this._panel.Name = "_panel";
      // 
      // _table
      // 
      resources.ApplyResources( this._table, "_table" );
      this._table.BackColor = System.Drawing.Color.Transparent;
      this._table.Controls.Add( this._headerScrollable, 1, 1 );
      this._table.Controls.Add( this._scrollable, 1, 2 );
      this._table.Controls.Add( this._simpleInfo, 2, 1 );
      this._table.Controls.Add( this._more, 1, 4 );
      this._table.Name = "_table";
      // 
      // _headerScrollable
      // 
      resources.ApplyResources( this._headerScrollable, "_headerScrollable" );
      this._headerScrollable.BackColor = System.Drawing.Color.Transparent;
      this._headerScrollable.Name = "_headerScrollable";
      // 
      // _headerScrollable.Panel
      // 
      this._headerScrollable.Panel.Controls.Add( this._header );
      // 
      // _header
      // 
      resources.ApplyResources( this._header, "_header" );
      this._header.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
      this._header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
      this._header.Name = "_header";
      // 
      // _scrollable
      // 
      resources.ApplyResources( this._scrollable, "_scrollable" );
      this._scrollable.BackColor = System.Drawing.Color.Transparent;
      this._scrollable.Name = "_scrollable";
      // 
      // _scrollable.Panel
      // 
      this._scrollable.Panel.Controls.Add( this._info );
      // 
      // _info
      // 
      resources.ApplyResources( this._info, "_info" );
      this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
      this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
      this._info.Name = "_info";
      this._barManager.SetPopupContextMenu( this._info, this._infoMenu );
      // 
      // _simpleInfo
      // 
      this._simpleInfo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
      this._simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
      this._simpleInfo.DialogResult = System.Windows.Forms.DialogResult.None;
      resources.ApplyResources( this._simpleInfo, "_simpleInfo" );
      this._simpleInfo.Name = "_simpleInfo";
      // 
      // _more
      // 
      resources.ApplyResources( this._more, "_more" );
      this._more.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
      this._more.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      this._more.Name = "_more";
      this._more.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
      // 
      // _stripe
      // 
      resources.ApplyResources( this._stripe, "_stripe" );
      this._stripe.LineWidth = 5;
      this._stripe.Name = "_stripe";
      this._stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
      // 
      // _infoMenu
      // 
      this._infoMenu.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._copyToClipbard)} );
      this._infoMenu.Manager = this._barManager;
      this._infoMenu.Name = "_infoMenu";
      // 
      // _copyToClipbard
      // 
      resources.ApplyResources( this._copyToClipbard, "_copyToClipbard" );
      this._copyToClipbard.Id = 0;
      this._copyToClipbard.Name = "_copyToClipbard";
      this._copyToClipbard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CopyToClipboard_ItemClick);
      // 
      // _barManager
      // 
      this._barManager.DockControls.Add( this.barDockControlTop );
      this._barManager.DockControls.Add( this.barDockControlBottom );
      this._barManager.DockControls.Add( this.barDockControlLeft );
      this._barManager.DockControls.Add( this.barDockControlRight );
      this._barManager.Form = this;
      this._barManager.Items.AddRange( new DevExpress.XtraBars.BarItem[] {
            this._copyToClipbard} );
      this._barManager.MaxItemId = 1;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources( this.barDockControlTop, "barDockControlTop" );
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources( this.barDockControlBottom, "barDockControlBottom" );
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources( this.barDockControlLeft, "barDockControlLeft" );
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources( this.barDockControlRight, "barDockControlRight" );
      // 
      // GarvanexMessageBoxView2
      // 
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this._panel );
      this.Controls.Add( this._stripe );
      this.Controls.Add( this.barDockControlLeft );
      this.Controls.Add( this.barDockControlRight );
      this.Controls.Add( this.barDockControlBottom );
      this.Controls.Add( this.barDockControlTop );
      this.Name = "GarvanexMessageBoxView2";
      this._footer.Panel.ResumeLayout( false );
      this._footer.Panel.PerformLayout();
      this._footer.ResumeLayout( false );
      this._footer.PerformLayout();
      this._bottomTableLayout.ResumeLayout( false );
      this._bottomTableLayout.PerformLayout();
      this.RightCommandPanel.ResumeLayout( false );
      this.RightCommandPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
      this._panel.ResumeLayout( false );
      this._panel.PerformLayout();
      this._table.ResumeLayout( false );
      this._table.PerformLayout();
      this._headerScrollable.Panel.ResumeLayout( false );
      this._headerScrollable.Panel.PerformLayout();
      this._headerScrollable.ResumeLayout( false );
      this._headerScrollable.PerformLayout();
      this._scrollable.Panel.ResumeLayout( false );
      this._scrollable.Panel.PerformLayout();
      this._scrollable.ResumeLayout( false );
      this._scrollable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._infoMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._barManager)).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();

    }
  }
}
