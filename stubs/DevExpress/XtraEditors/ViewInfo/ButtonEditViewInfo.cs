// Stand-in for DevExpress WinForms: layout of a text editor with buttons at the right.
using System.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ButtonEditViewInfo : TextEditViewInfo
    {
        internal const int ButtonWidth = 17;

        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }

        protected StringInfo StringInfo { get; set; }

        internal Rectangle ButtonsRect { get; set; }

        /// <summary>How many buttons the editor draws itself (0 when its inner control has its own).</summary>
        internal int ButtonCount { get; set; }

        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var width = ButtonCount * ButtonWidth;
            ButtonsRect = new Rectangle(content.Right - width, content.Y, width, content.Height);
            content.Width -= width;
            return base.CalcMaskBoxRect(content, ref contextImageBounds);
        }
    }
}
