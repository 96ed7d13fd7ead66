/*
 * A table header user control whose look is driven entirely by a HeaderOptions2 instance: every
 * option change raises PropertyChanged, which calls RespondUpdate to copy the caption text and
 * then re-run UpdateStyle and UpdateLayout. UpdateLayout turns the header mode flags into
 * visibility and docking for the search box, caption, control panel, stripe and bottom line.
 * UpdateStyle assigns style controllers and header colours, but only once a handle exists or in
 * design mode, so OnLoad repeats both steps. The expand/collapse button forwards to GridCommands
 * when one has been assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls.Buttons;
using Garvanex.Designers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Ui;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;


namespace Garvanex.Controls.UserControls {
	[Designer(typeof (PanelHolderDesigner))]
	public class GarvanexTableHeaderControl2 : DevExpress.XtraEditors.XtraUserControl, IPanelHolder {
		private System.ComponentModel.IContainer components;
		private GarvanexPanel _topPanel;
		private GarvanexStripe _stripe;
		private GarvanexTableLayoutPanel _topTableLayout;
		protected GarvanexLine _bottomLine;
		private GarvanexTableLayoutPanel _innerTable;
		private GarvanexPanel _captionPanel;
		private GarvanexLabel _captionLabel;
		private GarvanexTableLayoutPanel _innerPanel;
		private Panel _controlPanel;
		public GarvanexSearchControl _search;
		private GarvanexFlowLayoutPanel _commandFlow;
		private ExpandCollapseAllButton _expandCollapseAll;
	    /// <summary>
	    /// Created with the control and never replaced, so the PropertyChanged subscription made in
	    /// the constructor covers the control's whole life.
	    /// </summary>
	    private readonly HeaderOptions2 _headerOptions = new HeaderOptions2();

		public GarvanexTableHeaderControl2() {
			InitializeComponent();
		    // Subscribing before the first RespondUpdate means any later option change, including
		    // designer-set values, re-syncs the header.
		    _headerOptions.PropertyChanged += _headerOptions_PropertyChanged;

            RespondUpdate();

            _expandCollapseAll.Click += _expandCollapseAll_Click;
		}


		[Browsable(true)]
		[Bindable(true)]
		public bool IsButtonPanelVisible {
			// UpdateLayout also assigns this visibility, so a value set here is recomputed by the
			// next option change.
			get { return _controlPanel.Visible; }
			set { _controlPanel.Visible = value; }
		}

		#region table items
		public GarvanexLine Line {
			get { return _bottomLine; }
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Panel ControlPanel {
			get { return _controlPanel; }
		}


		Panel IPanelHolder.Panel {
			get { return ControlPanel; }
		}


		public GarvanexSearchControl SearchControl {
			get { return _search; }
		}
	    #endregion


	    #region properties
        [DefaultValue(null)]
	    public bool? LineVisiblity {
	        get { return _headerOptions.LineVisiblity; }
	        set { _headerOptions.LineVisiblity = value; }
	    }


	    [UsedImplicitly]
		[Localizable(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public sealed override string Text {
			// The options store null until text is set; the getter reports that as an empty
			// string.
			get { return _headerOptions.Text ?? string.Empty; }
			set { _headerOptions.Text = value; }
		}


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	    public HeaderOptions2 HeaderOptions {
	        get { return _headerOptions; }
	    }


	    [Category("Appearance")]
		[DefaultValue(true)]
		[UsedImplicitly]
		public bool IsFormHeader {
			get { return _headerOptions.IsFormHeader; }
			set { _headerOptions.IsFormHeader = value; }
		}


		[DefaultValue(GarvanexViewHeaderControl.ViewHeaderControlMode.CaptionLookup)]
		[UsedImplicitly]
		public GarvanexViewHeaderControl.ViewHeaderControlMode HeaderMode {
            get { return _headerOptions.HeaderMode; }
            set { _headerOptions.HeaderMode = value; }
		}


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IGridCommands GridCommands { get; set; }
	    #endregion


		#region overriden methods
		/// <summary>
		/// Width is taken as proposed, and height is the sum of the visible stacked parts; with the
		/// designer sizes this is 55 + 40 + 1 = 96 when both the command flow and the line are
		/// shown.
		/// </summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) {
			return new Size(proposedSize.Width, _topPanel.Height + (_commandFlow.Visible ? _commandFlow.Height : 0) + (_bottomLine.Visible ? _bottomLine.Height : 0));
		}


		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Styles skipped in the constructor, because no handle existed yet, are applied here.
			UpdateStyle();
			UpdateLayout();
		}
		#endregion


        #region non-public methods
        void _expandCollapseAll_Click(object sender, EventArgs e) {
            // Without an assigned GridCommands the button click does nothing.
            if (GridCommands != null) {
                GridCommands.ExpandCollapseAll();
            }
        }


	    private void _headerOptions_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            RespondUpdate();
	    }


        private void RespondUpdate() {
            _captionLabel.Text = _headerOptions.Text;
            UpdateStyle();
            UpdateLayout();
        }


        private void UpdateLayout() {
			SuspendLayout();

			try {
				_search.Visible = _headerOptions.HeaderMode.HasFlag (GarvanexViewHeaderControl.ViewHeaderControlMode.Lookup);
                _captionLabel.Visible = _headerOptions.HeaderMode.HasFlag(GarvanexViewHeaderControl.ViewHeaderControlMode.Heading) || _headerOptions.HeaderMode.HasFlag(GarvanexViewHeaderControl.ViewHeaderControlMode.Caption);
			    // The child count is read only when this runs, so controls added to the panel
			    // later stay hidden until the next option change.
			    _controlPanel.Visible = _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.Nothing && _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.Lookup && _controlPanel.Controls.Count > 0;
				// In pure Lookup mode the inner panel and search box fill the row; in other modes
				// they dock to the right beside the caption.
				_innerPanel.Dock = _headerOptions.HeaderMode == GarvanexViewHeaderControl.ViewHeaderControlMode.Lookup ? DockStyle.Fill : DockStyle.Right;
				_stripe.Visible = _headerOptions.HeaderMode.HasFlag (GarvanexViewHeaderControl.ViewHeaderControlMode.Stripe);
				_topTableLayout.Visible = _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.Nothing && _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.Stripe;
				_search.Dock = _headerOptions.HeaderMode == GarvanexViewHeaderControl.ViewHeaderControlMode.Lookup ? DockStyle.Fill : DockStyle.Right;

			    _stripe.Height = 5;
				// Not a form header, or StripeHeading mode, makes a null LineVisiblity count as
				// shown; otherwise null counts as hidden. For example, IsFormHeader true with
				// CaptionLookup and null hides the line, while IsFormHeader false with null shows
				// it.
				_bottomLine.Visible = _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.Nothing && (!_headerOptions.IsFormHeader || _headerOptions.HeaderMode == GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading ? _headerOptions.LineVisiblity ?? true : _headerOptions.LineVisiblity.GetValueOrDefault());
                // A null CommandVisiblity hides the command flow.
                _commandFlow.Visible = _headerOptions.CommandVisiblity.GetValueOrDefault() == true;
				// The control can only take focus while the search box is visible.
				SetStyle (ControlStyles.Selectable, _search.Visible);
			} finally {
				ResumeLayout();
			}
		}


		private void UpdateStyle() {
			// Outside design mode, styling waits for a handle; OnLoad calls this again once
			// loaded.
			if (!this.IsDesignMode() && !IsHandleCreated) {
				return;
			}

			_search.StyleController = (IStyleController)Helpers.Ui.StyleControllers[Helpers.StyleControllers.Style.Editor];
            
			if (_headerOptions.HeaderMode.HasFlag (GarvanexViewHeaderControl.ViewHeaderControlMode.Caption)) {
				_captionLabel.StyleController = (IStyleController)Helpers.Ui.StyleControllers[Helpers.StyleControllers.Style.Heading1];
			}
			// Checked after Caption, so when both flags are set the Heading2 style wins.
			if (_headerOptions.HeaderMode.HasFlag (GarvanexViewHeaderControl.ViewHeaderControlMode.Heading)) {
				_captionLabel.StyleController = (IStyleController)Helpers.Ui.StyleControllers[Helpers.StyleControllers.Style.Heading2];
			}

			if (_headerOptions.IsFormHeader && _headerOptions.HeaderMode != GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading) {
				_topPanel.Appearance.BackColor = UiGlobals.HeaderBackColor;
				_topPanel.Appearance.Options.UseBackColor = true;
				_captionLabel.Appearance.ForeColor = UiGlobals.HeaderForeColor;
				_captionLabel.Appearance.Options.UseForeColor = true;
			}
			else {
				_captionLabel.Appearance.Options.UseForeColor = false;
				_topPanel.Appearance.Options.UseBackColor = false;
			}


            _stripe.BackColor = UiGlobals.HeaderBackColor;
		}
		#endregion


		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarvanexTableHeaderControl2));
            this._bottomLine = new Garvanex.Controls.UserControls.GarvanexLine();
            this._commandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._expandCollapseAll = new Garvanex.Controls.UserControls.Buttons.ExpandCollapseAllButton();
            this._topPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._topTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._innerTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._captionPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._innerPanel = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._search = new Garvanex.Controls.Controls.GarvanexSearchControl();
            this._controlPanel = new System.Windows.Forms.Panel();
            this._stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
            this._commandFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).BeginInit();
            this._topPanel.SuspendLayout();
            this._topTableLayout.SuspendLayout();
            this._innerTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._captionPanel)).BeginInit();
            this._captionPanel.SuspendLayout();
            this._innerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._search.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _bottomLine
            // 
            this._bottomLine.AutoSize = true;
            this._bottomLine.Dock = System.Windows.Forms.DockStyle.Top;
            this._bottomLine.LineWidth = 1;
            this._bottomLine.Location = new System.Drawing.Point(0, 95);
            this._bottomLine.Margin = new System.Windows.Forms.Padding(0);
            this._bottomLine.Name = "_bottomLine";
            this._bottomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this._bottomLine.Size = new System.Drawing.Size(780, 1);
            this._bottomLine.TabIndex = 13;
            // 
            // _commandFlow
            // 
            this._commandFlow.AutoSize = true;
            this._commandFlow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._commandFlow.Controls.Add(this._expandCollapseAll);
            this._commandFlow.Dock = System.Windows.Forms.DockStyle.Top;
            this._commandFlow.Location = new System.Drawing.Point(0, 55);
            this._commandFlow.Margin = new System.Windows.Forms.Padding(5);
            this._commandFlow.Name = "_commandFlow";
            this._commandFlow.Size = new System.Drawing.Size(780, 40);
            this._commandFlow.TabIndex = 18;
            // 
            // _expandCollapseAll
            // 
            this._expandCollapseAll.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_expandCollapseAll.Appearance.Image")));
            this._expandCollapseAll.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._expandCollapseAll.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._expandCollapseAll.DialogResult = System.Windows.Forms.DialogResult.None;
            this._expandCollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("_expandCollapseAll.Image")));
            this._expandCollapseAll.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this._expandCollapseAll.Inflate = 0;
            this._expandCollapseAll.IsRounded = false;
            this._expandCollapseAll.Location = new System.Drawing.Point(5, 5);
            this._expandCollapseAll.Margin = new System.Windows.Forms.Padding(5);
            this._expandCollapseAll.MinimumSize = new System.Drawing.Size(0, 30);
            this._expandCollapseAll.Name = "_expandCollapseAll";
            this._expandCollapseAll.Size = new System.Drawing.Size(150, 30);
            this._expandCollapseAll.TabIndex = 0;
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._topPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._topPanel.Controls.Add(this._topTableLayout);
            this._topPanel.Controls.Add(this._stripe);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Margin = new System.Windows.Forms.Padding(0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(780, 55);
            this._topPanel.TabIndex = 16;
            // 
            // _topTableLayout
            // 
            this._topTableLayout.AutoSize = true;
            this._topTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._topTableLayout.ColumnCount = 2;
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Controls.Add(this._innerTable, 0, 0);
            this._topTableLayout.Controls.Add(this._innerPanel, 1, 0);
            this._topTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TablePanelStyle2;
            this._topTableLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._topTableLayout.Location = new System.Drawing.Point(0, 5);
            this._topTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._topTableLayout.Name = "_topTableLayout";
            this._topTableLayout.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this._topTableLayout.RowCount = 1;
            this._topTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Size = new System.Drawing.Size(780, 50);
            this._topTableLayout.TabIndex = 8;
            // 
            // _innerTable
            // 
            this._innerTable.AutoSize = true;
            this._innerTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._innerTable.ColumnCount = 1;
            this._innerTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerTable.Controls.Add(this._captionPanel, 0, 1);
            this._innerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._innerTable.Location = new System.Drawing.Point(15, 10);
            this._innerTable.Margin = new System.Windows.Forms.Padding(0);
            this._innerTable.Name = "_innerTable";
            this._innerTable.RowCount = 3;
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._innerTable.Size = new System.Drawing.Size(37, 30);
            this._innerTable.TabIndex = 7;
            // 
            // _captionPanel
            // 
            this._captionPanel.AutoSize = true;
            this._captionPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._captionPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._captionPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._captionPanel.Controls.Add(this._captionLabel);
            this._captionPanel.Location = new System.Drawing.Point(0, 0);
            this._captionPanel.Margin = new System.Windows.Forms.Padding(0);
            this._captionPanel.Name = "_captionPanel";
            this._captionPanel.Size = new System.Drawing.Size(37, 30);
            this._captionPanel.TabIndex = 17;
            // 
            // _captionLabel
            // 
            this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._captionLabel.Location = new System.Drawing.Point(0, 0);
            this._captionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Size = new System.Drawing.Size(37, 30);
            this._captionLabel.TabIndex = 8;
            this._captionLabel.Text = "Caption";
            // 
            // _innerPanel
            // 
            this._innerPanel.AutoSize = true;
            this._innerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._innerPanel.ColumnCount = 2;
            this._innerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._innerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerPanel.Controls.Add(this._search, 1, 0);
            this._innerPanel.Controls.Add(this._controlPanel, 0, 0);
            this._innerPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._innerPanel.Location = new System.Drawing.Point(455, 10);
            this._innerPanel.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._innerPanel.Name = "_innerPanel";
            this._innerPanel.RowCount = 1;
            this._innerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerPanel.Size = new System.Drawing.Size(310, 30);
            this._innerPanel.TabIndex = 18;
            // 
            // _search
            // 
            this._search.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._search.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._search.Dock = System.Windows.Forms.DockStyle.Fill;
            this._search.Location = new System.Drawing.Point(10, 0);
            this._search.Margin = new System.Windows.Forms.Padding(0);
            this._search.MinimumSize = new System.Drawing.Size(0, 30);
            this._search.Name = "_search";
            this._search.Properties.AutoHeight = false;
            this._search.Properties.Image = this._search.ImageSearch;
            this._search.Properties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Right;
            this._search.Properties.NullValuePrompt = "Search";
            this._search.Properties.NullValuePromptShowForEmptyValue = true;
            this._search.Size = new System.Drawing.Size(300, 30);
            this._search.TabIndex = 7;
            // 
            // _controlPanel
            // 
            this._controlPanel.AutoSize = true;
            this._controlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlPanel.Location = new System.Drawing.Point(0, 0);
            this._controlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._controlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._controlPanel.Name = "_controlPanel";
            this._controlPanel.Size = new System.Drawing.Size(10, 30);
            this._controlPanel.TabIndex = 17;
            // 
            // _stripe
            // 
            this._stripe.AutoSize = true;
            this._stripe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._stripe.Dock = System.Windows.Forms.DockStyle.Top;
            this._stripe.LineWidth = 5;
            this._stripe.Location = new System.Drawing.Point(0, 0);
            this._stripe.Margin = new System.Windows.Forms.Padding(0);
            this._stripe.Name = "_stripe";
            this._stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this._stripe.Size = new System.Drawing.Size(780, 5);
            this._stripe.TabIndex = 15;
            // 
            // GarvanexTableHeaderControl2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._bottomLine);
            this.Controls.Add(this._commandFlow);
            this.Controls.Add(this._topPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GarvanexTableHeaderControl2";
            this.Size = new System.Drawing.Size(780, 177);
            this._commandFlow.ResumeLayout(false);
            this._commandFlow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).EndInit();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topTableLayout.ResumeLayout(false);
            this._topTableLayout.PerformLayout();
            this._innerTable.ResumeLayout(false);
            this._innerTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._captionPanel)).EndInit();
            this._captionPanel.ResumeLayout(false);
            this._captionPanel.PerformLayout();
            this._innerPanel.ResumeLayout(false);
            this._innerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._search.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
