/*
 * Places a text editor alongside the inherited check editor and description label. EditMaximumSize
 * and TextEditProperties read from and write to that inner editor. When OverridePreferredSize is
 * set, GetPreferredSize keeps the base height but takes its width from the editor.
 */
using System.ComponentModel;
using System.Drawing;

namespace  Garvanex.Controls.UserControls
{
	public class GarvanexCheckedTextBox : Garvanex.Controls.BaseUserControls.DetailedCheckbox
	{
		private bool _overridePreferredSize;
		
		private System.ComponentModel.IContainer components;
		private Garvanex.Controls.Controls.GarvanexTextEdit _textEdit;

		public GarvanexCheckedTextBox()
		{
			InitializeComponent();
		}
        /// <summary>
        /// A zero width here makes GetPreferredSize fall back to the editor's own preferred width.
        /// </summary>
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute()]
		[Category("Appearance")]
		[DefaultValue("0,0")]
		public Size EditMaximumSize
		{
			get {
				return _textEdit.MaximumSize;
			}
			set {
				_textEdit.MaximumSize = value;
			}
		}
        /// <summary>
        /// Only GetPreferredSize reads this flag; setting it does not trigger a relayout.
        /// </summary>
        [Garvanex.Infrastructure.Annotations.UsedImplicitlyAttribute()]
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool OverridePreferredSize
		{
			get {
				return _overridePreferredSize;
			}
			set {
				_overridePreferredSize = value;
			}
		}
		public Garvanex.Controls.Controls.GarvanexTextEdit TextEdit {get {return (Garvanex.Controls.Controls.GarvanexTextEdit)(_textEdit);}}
		[DevExpress.XtraEditors.DXCategory("Properties")][DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public Garvanex.Controls.Controls.GarvanexRepositoryItemTextEdit TextEditProperties {get {return (Garvanex.Controls.Controls.GarvanexRepositoryItemTextEdit)(_textEdit.Properties);}}

		public override Size GetPreferredSize(Size proposedSize)
		{
			if (!(this.OverridePreferredSize)) {
				return base.GetPreferredSize(proposedSize);
			} else {
				// The width is the editor's MaximumSize width, or else its preferred width for an
				// empty proposed size, or else 380, plus this control's horizontal padding. For
				// example, with a max width of 0, a preferred width of 0 and padding of 10 on each
				// side, the result is 400 wide at the base height.
				Size preferredSize = base.GetPreferredSize(proposedSize);
				int maxWidth = _textEdit.MaximumSize.Width;
				if (maxWidth == 0) {
					maxWidth = _textEdit.GetPreferredSize(new Size()).Width;
				}
				if (maxWidth == 0) {
					maxWidth = 380;
				}
				maxWidth = maxWidth + this.Padding.Horizontal;
				return new Size(maxWidth, preferredSize.Height);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = (new System.ComponentModel.Container());
			this._textEdit = (new Garvanex.Controls.Controls.GarvanexTextEdit());
			((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _descriptionLabel
			// 
			this._descriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
			this._descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionGray;
			this._descriptionLabel.Location = new System.Drawing.Point(0, 60);
			this._descriptionLabel.Size = new System.Drawing.Size(521, 17);
			// 
			// _checkEdit
			// 
			this._checkEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
			this._checkEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
			this._checkEdit.Size = new System.Drawing.Size(80, 30);
			// 
			// _textEdit
			// 
			this._textEdit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
			this._textEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
			this._textEdit.Dock = System.Windows.Forms.DockStyle.Top;
			this._textEdit.Location = new System.Drawing.Point(0, 30);
			this._textEdit.Margin = new System.Windows.Forms.Padding(0);
			this._textEdit.MinimumSize = new System.Drawing.Size(0, 30);
			this._textEdit.Name = "_textEdit";
			this._textEdit.Properties.AutoHeight = false;
			this._textEdit.Size = new System.Drawing.Size(521, 30);
			this._textEdit.TabIndex = 12;
			// 
			// GarvanexTextBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._textEdit);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "GarvanexTextBox";
			this.Size = new System.Drawing.Size(521, 95);
			this.Controls.SetChildIndex(this._checkEdit, 0);
			this.Controls.SetChildIndex(this._textEdit, 0);
			this.Controls.SetChildIndex(this._descriptionLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
