// Stand-in for DevExpress WinForms: a colour editor: shows the colour, picks from a drop-down list.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ColorEdit : PopupBaseEdit
    {
        public ColorEdit()
        {
            InitValue(Color.Black);
            MaskBox.ReadOnly = true;
            MaskBox.Click += (s, e) => ShowPopup();
        }

        public override string EditorTypeName { get { return "ColorEdit"; } }

        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }

        public Color Color
        {
            get { return EditValue is Color ? (Color)EditValue : EditValue is int ? Color.FromArgb((int)EditValue) : Color.Empty; }
            set { EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        }

        protected virtual PopupBaseForm CreatePopupFormCore() { return new PopupColorEditForm(this); }

        protected override PopupBaseForm CreatePopupForm() { return CreatePopupFormCore(); }

        internal override bool TryParseEditText(string text, out object value)
        {
            value = null;
            return false;
        }

        internal override string FormatEditText(object value) { return Properties.GetDisplayText(value); }

        internal override void AcceptPopupValue(object value)
        {
            ClosePopup();
            SetEditValue(Properties.StoreColorAsInteger && value is Color ? (object)((Color)value).ToArgb() : value);
        }

        internal override void ApplyPropertiesCore()
        {
            base.ApplyPropertiesCore();
            MaskBox.ReadOnly = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var vi = ViewInfo;
            if (vi == null || !vi.IsReady) return;
            var swatch = new Rectangle(vi.ContentRect.X + 2, vi.ContentRect.Y + 3, 16, System.Math.Max(4, vi.ContentRect.Height - 6));
            using (var brush = new SolidBrush(Color)) e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
        }

        internal override Rectangle InnerBounds
        {
            get
            {
                var r = base.InnerBounds;
                return new Rectangle(r.X + 22, r.Y, System.Math.Max(0, r.Width - 22), r.Height);
            }
        }
    }
}
