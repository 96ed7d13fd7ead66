using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Designers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Ui;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// Header of a view: a stripe, a caption row with a panel for the view's own controls at its
	/// right, and a line under them. HeaderMode chooses which parts show, the same way as in
	/// GarvanexTableHeaderControl2; this header has no search box, so the Lookup flag adds nothing.
	/// </summary>
	[Designer(typeof(PanelHolderDesigner))]
	public class GarvanexViewHeaderControl : XtraUserControl, IPanelHolder
	{
		/// <summary>
		/// Flags: the combined values switch on each of their parts.
		/// </summary>
		[Flags]
		public enum ViewHeaderControlMode
		{
			Nothing = 0,
			Caption = 1,
			Heading = 2,
			Lookup = 4,
			Stripe = 8,
			CaptionLookup = Caption | Lookup,
			HeadingLookup = Heading | Lookup,
			StripeHeading = Stripe | Heading
		}

		private GarvanexStripe _stripe;
		private GarvanexTableLayoutPanel _topTable;
		private GarvanexLabel _captionLabel;
		private Panel _controlPanel;
		private GarvanexLine _line;

		/// <summary>
		/// These starting values must match the DefaultValue attributes below.
		/// </summary>
		private ViewHeaderControlMode _headerMode = ViewHeaderControlMode.Caption;
		private bool _isFormHeader = true;
		private bool? _drawLine;
		private DefaultBoolean _allowGlyphSkinning = DefaultBoolean.Default;
		private bool _allowHtmlString;
		private ImageCollection _htmlImages;

		public GarvanexViewHeaderControl()
		{
			InitializeComponent();
			CreateCaptionLabel();
			UpdateHeader();
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Panel ControlPanel
		{
			get { return _controlPanel; }
		}

		Panel IPanelHolder.Panel
		{
			get { return ControlPanel; }
		}

		/// <summary>
		/// The caption shown in the caption row.
		/// </summary>
		[UsedImplicitly]
		[Localizable(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		[Category("Appearance")]
		[DefaultValue(ViewHeaderControlMode.Caption)]
		public ViewHeaderControlMode HeaderMode
		{
			get { return _headerMode; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _headerMode, value))
					UpdateHeader();
			}
		}

		/// <summary>
		/// A form header shows its caption row in the header colours, except in StripeHeading mode.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(true)]
		[UsedImplicitly]
		public bool IsFormHeader
		{
			get { return _isFormHeader; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _isFormHeader, value))
					UpdateHeader();
			}
		}

		/// <summary>
		/// Null lets the mode decide: the line shows when this is not a form header or the mode is
		/// StripeHeading. True or false always wins. Nothing mode never shows it.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(null)]
		public bool? DrawLine
		{
			get { return _drawLine; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _drawLine, value))
					UpdateHeader();
			}
		}

		/// <summary>
		/// True draws the caption's html images tinted by the text colour around them.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(DefaultBoolean.Default)]
		public DefaultBoolean AllowGlyphSkinning
		{
			get { return _allowGlyphSkinning; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _allowGlyphSkinning, value))
				{
					CreateCaptionLabel();
					UpdateHeader();
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(false)]
		public bool AllowHtmlString
		{
			get { return _allowHtmlString; }
			set
			{
				_allowHtmlString = value;
				_captionLabel.AllowHtmlString = value;
			}
		}

		/// <summary>
		/// The images an html caption can name.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageCollection HtmlImages
		{
			get { return _htmlImages; }
			set
			{
				_htmlImages = value;
				_captionLabel.HtmlImages = value;
			}
		}

		#endregion

		#region Non-public methods

		protected override void OnTextChanged(EventArgs e)
		{
			// The base constructor may set Text before the caption label exists.
			if (_captionLabel != null)
				_captionLabel.Text = Text;
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Puts a new caption label into the caption row, of the glyph-skinning kind when
		/// AllowGlyphSkinning is True, carrying over text and html settings; the old one is disposed.
		/// </summary>
		private void CreateCaptionLabel()
		{
			var old = _captionLabel;
			_captionLabel = _allowGlyphSkinning == DefaultBoolean.True ? new GarvanexGlyphSkinnedLabel() : new GarvanexLabel();
			_captionLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
			_captionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
			_captionLabel.Dock = DockStyle.Fill;
			_captionLabel.Margin = new Padding(0, 0, 5, 0);
			_captionLabel.MinimumSize = new Size(0, 30);
			_captionLabel.Name = "_captionLabel";
			_captionLabel.TabIndex = 0;
			_captionLabel.AllowHtmlString = _allowHtmlString;
			_captionLabel.HtmlImages = _htmlImages;
			_captionLabel.Text = Text;

			_topTable.SuspendLayout();
			if (old != null)
			{
				_topTable.Controls.Remove(old);
				old.Dispose();
			}
			_topTable.Controls.Add(_captionLabel, 0, 0);
			_topTable.ResumeLayout();
		}

		/// <summary>
		/// Applies the mode, the line rule and the colours in one layout pass.
		/// </summary>
		private void UpdateHeader()
		{
			SuspendLayout();
			try
			{
				_stripe.Visible = _headerMode.HasFlag(ViewHeaderControlMode.Stripe);
				_topTable.Visible = _headerMode != ViewHeaderControlMode.Nothing && _headerMode != ViewHeaderControlMode.Stripe;
				_captionLabel.Visible = _headerMode.HasFlag(ViewHeaderControlMode.Heading) || _headerMode.HasFlag(ViewHeaderControlMode.Caption);
				_line.Visible = _headerMode != ViewHeaderControlMode.Nothing && (!_isFormHeader || _headerMode == ViewHeaderControlMode.StripeHeading ? _drawLine ?? true : _drawLine.GetValueOrDefault());

				// When both flags are set Heading2 wins, as in the table header.
				if (_headerMode.HasFlag(ViewHeaderControlMode.Caption))
					_captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading1;
				if (_headerMode.HasFlag(ViewHeaderControlMode.Heading))
					_captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Heading2;

				// Otherwise the caption row takes the colours of what is behind it.
				var headerColours = _isFormHeader && _headerMode != ViewHeaderControlMode.StripeHeading;
				_topTable.BackColor = headerColours ? UiGlobals.HeaderBackColor : Color.Empty;
				_captionLabel.Appearance.ForeColor = UiGlobals.HeaderForeColor;
				_captionLabel.Appearance.Options.UseForeColor = headerColours;
			}
			finally
			{
				ResumeLayout();
			}
		}

		#endregion

		#region Component initialization

		/// <summary>
		/// Added last, the stripe docks first at the top, then the caption row, then the line. The
		/// caption label is added by CreateCaptionLabel.
		/// </summary>
		private void InitializeComponent()
		{
			this._stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
			this._topTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._controlPanel = new System.Windows.Forms.Panel();
			this._line = new Garvanex.Controls.UserControls.GarvanexLine();
			this._topTable.SuspendLayout();
			this.SuspendLayout();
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
			this._stripe.Size = new System.Drawing.Size(570, 5);
			this._stripe.TabIndex = 0;
			// 
			// _topTable
			// 
			this._topTable.AutoSize = true;
			this._topTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._topTable.ColumnCount = 2;
			this._topTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._topTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._topTable.Controls.Add(this._controlPanel, 1, 0);
			this._topTable.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TablePanelStyle2;
			this._topTable.Dock = System.Windows.Forms.DockStyle.Top;
			this._topTable.Location = new System.Drawing.Point(0, 5);
			this._topTable.Margin = new System.Windows.Forms.Padding(0);
			this._topTable.Name = "_topTable";
			this._topTable.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this._topTable.RowCount = 1;
			this._topTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._topTable.Size = new System.Drawing.Size(570, 50);
			this._topTable.TabIndex = 1;
			// 
			// _controlPanel
			// 
			this._controlPanel.AutoSize = true;
			this._controlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._controlPanel.Margin = new System.Windows.Forms.Padding(0);
			this._controlPanel.MinimumSize = new System.Drawing.Size(10, 0);
			this._controlPanel.Name = "_controlPanel";
			this._controlPanel.Size = new System.Drawing.Size(10, 30);
			this._controlPanel.TabIndex = 1;
			// 
			// _line
			// 
			this._line.AutoSize = true;
			this._line.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._line.Dock = System.Windows.Forms.DockStyle.Top;
			this._line.LineWidth = 1;
			this._line.Location = new System.Drawing.Point(0, 55);
			this._line.Margin = new System.Windows.Forms.Padding(0);
			this._line.Name = "_line";
			this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			this._line.Size = new System.Drawing.Size(570, 1);
			this._line.TabIndex = 2;
			// 
			// GarvanexViewHeaderControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._line);
			this.Controls.Add(this._topTable);
			this.Controls.Add(this._stripe);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "GarvanexViewHeaderControl";
			this.Size = new System.Drawing.Size(570, 56);
			this._topTable.ResumeLayout(false);
			this._topTable.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
