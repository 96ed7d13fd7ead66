using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// Single-line input with a caption above and a description below; the TextEdit sibling of
    /// GarvanexMemoBox.
    /// </summary>
    public class GarvanexTextBox : DetailedLabel
    {
        /// <summary>
        /// Component container.
        /// </summary>
        private IContainer components;

        public GarvanexTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexTextEdit TextEdit { get; private set; }

        /// <summary>
        /// Gets the editor properties, so the designer can set them through this control.
        /// </summary>
        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexRepositoryItemTextEdit TextEditProperties
        {
            get { return TextEdit.Properties; }
        }

        /// <summary>
        /// Gets or sets the maximum size of the editor. A zero width or height means no limit in
        /// that dimension.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            get { return TextEdit.MaximumSize; }
            set { TextEdit.MaximumSize = value; }
        }

        /// <summary>
        /// Releases the used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The editor docks under the caption, and the description under the editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            TextEdit = new GarvanexTextEdit();
            ((ISupportInitialize)(TextEdit.Properties)).BeginInit();
            SuspendLayout();
            // 
            // _descriptionLabel
            // 
            _descriptionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.AutoHeightLabelStyle;
            _descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.DescriptionGray;
            _descriptionLabel.Location = new Point(0, 60);
            _descriptionLabel.Size = new Size(534, 17);
            // 
            // _captionLabel
            // 
            _captionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.EditorCaption;
            _captionLabel.Size = new Size(80, 30);
            // 
            // TextEdit
            // 
            TextEdit.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            TextEdit.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Editor;
            TextEdit.Dock = DockStyle.Top;
            TextEdit.Location = new Point(0, 30);
            TextEdit.Margin = new Padding(0);
            TextEdit.MinimumSize = new Size(0, 30);
            TextEdit.Name = "TextEdit";
            TextEdit.Properties.AutoHeight = false;
            TextEdit.Size = new Size(534, 30);
            TextEdit.TabIndex = 12;
            // 
            // GarvanexTextBox
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(TextEdit);
            Margin = new Padding(0);
            Name = "GarvanexTextBox";
            Size = new Size(534, 95);
            Controls.SetChildIndex(_captionLabel, 0);
            Controls.SetChildIndex(TextEdit, 0);
            Controls.SetChildIndex(_descriptionLabel, 0);
            ((ISupportInitialize)(TextEdit.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
