// Stand-in for DevExpress WinForms: layout of a push button.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class SimpleButtonViewInfo : BaseStyleControlViewInfo
    {
        private ObjectPainter _buttonPainter;

        public SimpleButtonViewInfo(BaseStyleControl owner) : base(owner) { }

        /// <summary>
        /// This is always a plain ObjectPainter, whatever the style, unlike DevExpress, which picks
        /// a skin-aware painter.
        /// </summary>
        public ObjectPainter ButtonPainter { get { EnsurePainters(); return _buttonPainter; } }

        internal override void UpdatePaintersInternal()
        {
            base.UpdatePaintersInternal();
            _buttonPainter = new ObjectPainter();
        }
    }
}
