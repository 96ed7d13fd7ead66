// Stand-in for DevExpress WinForms: a multi-line text editor.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ScrollHelpers;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class MemoEdit : TextEdit
    {
        private MemoEditScrollHelper _scrollHelper;

        public MemoEdit()
        {
            MaskBox.Multiline = true;
            MaskBox.AcceptsReturn = true;
            SetStyle(ControlStyles.FixedHeight, false);
        }

        public override string EditorTypeName { get { return "MemoEdit"; } }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        public new MemoEditViewInfo ViewInfo { get { return base.ViewInfo as MemoEditViewInfo; } }

        protected MemoEditScrollHelper scrollHelper { get { return _scrollHelper ?? (_scrollHelper = new MemoEditScrollHelper(MaskBox)); } }

        internal override void ApplyPropertiesCore()
        {
            base.ApplyPropertiesCore();
            MaskBox.ScrollBars = Properties.ScrollBars;
            MaskBox.WordWrap = Properties.WordWrap;
        }
    }
}
