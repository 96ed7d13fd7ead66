// Stand-in for DevExpress WinForms: settings of a colour editor.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        private HorzAlignment _colorAlignment;

        public override string EditorTypeName { get { return "ColorEdit"; } }

        public HorzAlignment ColorAlignment { get { return _colorAlignment; } set { _colorAlignment = value; OnPropertiesChanged(); } }
        internal bool StoreColorAsInteger { get; set; }
        internal bool ShowSystemColors { get; set; }

        internal override object FormatValue(object editValue)
        {
            if (editValue is System.Drawing.Color)
            {
                var c = (System.Drawing.Color)editValue;
                return c.IsNamedColor ? c.Name : c.A == 255 ? string.Format("{0}, {1}, {2}", c.R, c.G, c.B) : string.Format("{0}, {1}, {2}, {3}", c.A, c.R, c.G, c.B);
            }
            return editValue;
        }
    }
}
