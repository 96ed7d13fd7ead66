/*
 * Extends the DevExpress date editor so it takes part in the shared Garvanex styling. The
 * constructor lets the control's height vary and attaches a GarvanexBaseControlProperties object
 * set to the default-editor control style and the editor style-controller style, which the
 * designer then stores as nested content under Appearance.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.Editors.CustomIconTextEdit.ButtonImages;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.UserEdits;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Edit a date value
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexDateEdit : DateEdit, IGarvanexBaseControl
    {
        private RepositoryItemDateEdit fProperties;
        private Garvanex.Controls.Buttons.ImageButton imageButton1;


        public GarvanexDateEdit()
        {
            // Clearing FixedHeight lets the editor take whatever height its container assigns
            // instead of a height fixed by its font.
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.DefaultEditor,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
            };
        }

        [UsedImplicitly]
        [Category(@"Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        private void InitializeComponent()
        {
            this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.imageButton1 = new Garvanex.Controls.Buttons.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties.CalendarTimeProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // fProperties
            // 
            this.fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fProperties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fProperties.Name = "fProperties";
            // 
            // imageButton1
            // 
            this.imageButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.imageButton1.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.imageButton1.Inflate = 0;
            this.imageButton1.IsRounded = false;
            this.imageButton1.Location = new System.Drawing.Point(0, 0);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(75, 14);
            this.imageButton1.TabIndex = 0;
            this.imageButton1.Text = "imageButton1";
            ((System.ComponentModel.ISupportInitialize)(this.fProperties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
