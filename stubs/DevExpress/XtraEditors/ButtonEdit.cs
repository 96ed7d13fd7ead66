// Stand-in for DevExpress WinForms: a text editor with buttons drawn at its right.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class ButtonEdit : TextEdit
    {
        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        internal override BaseEditViewInfo CreateDefaultViewInfo() { return new ButtonEditViewInfo(Properties); }

        /// <summary>How many buttons the editor draws; none when the inner control brings its own.</summary>
        internal virtual int DrawnButtonCount { get { return UsesMaskBox ? Properties.Buttons.VisibleCount : 0; } }

        protected override void LayoutChanged()
        {
            var vi = base.ViewInfo as ButtonEditViewInfo;
            if (vi != null) vi.ButtonCount = DrawnButtonCount;
            base.LayoutChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var vi = base.ViewInfo as ButtonEditViewInfo;
            if (e.Button != MouseButtons.Left || vi == null || !vi.ButtonsRect.Contains(e.Location) || !Enabled) return;
            var index = (e.X - vi.ButtonsRect.X) / ButtonEditViewInfo.ButtonWidth;
            EditorButton button = null;
            var i = 0;
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                if (i++ == index) { button = b; break; }
            }
            // When no visible button lies under the pointer, this stub reports a new Combo button;
            // DevExpress reports only buttons the editor actually has.
            OnButtonPressed(button ?? new EditorButton(ButtonPredefines.Combo));
        }

        internal virtual void OnButtonPressed(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }
    }
}
