// Stand-in for DevExpress WinForms: a picture editor over a WinForms PictureBox; EditValue is an Image or its bytes.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class PictureEdit : BaseEdit
    {
        private readonly PictureBox _box;

        public PictureEdit()
        {
            _box = new PictureBox();
            _box.Click += (s, e) => OnClick(e);
            Controls.Add(_box);
        }

        public override string EditorTypeName { get { return "PictureEdit"; } }

        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        internal override Control InnerControl { get { return _box; } }

        public Image Image
        {
            get { return _box.Image; }
            set { EditValue = value; }
        }

        internal override void ShowEditValue()
        {
            var bytes = EditValue as byte[];
            if (bytes != null)
            {
                using (var stream = new MemoryStream(bytes)) _box.Image = Image.FromStream(stream);
            }
            else _box.Image = EditValue as Image;
            Invalidate();
        }

        internal override void ApplyPropertiesCore()
        {
            _box.SizeMode = Properties.SizeMode;
            _box.BackColor = BackColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_box.Image == null && !string.IsNullOrEmpty(Properties.NullText))
                TextRenderer.DrawText(e.Graphics, Properties.NullText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
