// Stand-in for DevExpress WinForms: layout of a check box editor.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        private BaseCheckObjectPainter _checkPainter;

        public CheckEditViewInfo(RepositoryItem item) : base(item)
        {
            CheckInfo = new CheckObjectInfoArgs(PaintAppearance);
        }

        public new RepositoryItemCheckEdit Item { get { return base.Item as RepositoryItemCheckEdit; } }

        internal CheckObjectInfoArgs CheckInfo { get; private set; }

        internal BaseCheckObjectPainter CheckPainter { get { EnsurePainters(); return _checkPainter; } }

        public CheckState CheckState { get; set; }

        protected override int BorderWidth { get { return 0; } }

        internal override void UpdatePaintersInternal()
        {
            base.UpdatePaintersInternal();
            _checkPainter = CreateCheckPainter();
        }

        protected virtual BaseCheckObjectPainter CreateCheckPainter()
        {
            return LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin ? new SkinCheckObjectPainter(LookAndFeel) : new BaseCheckObjectPainter();
        }

        /// <summary>Fills the check box painter's values from the editor.</summary>
        protected virtual void UpdateCheckProperties(BaseCheckObjectInfoArgs e)
        {
            var item = Item;
            e.Caption = OwnerEdit != null ? OwnerEdit.Text : item == null ? null : item.Caption;
            e.AllowHtmlString = AllowHtmlString;
            e.State = State;
            e.DefaultTextOptions = DefaultTextOptions;
            var check = e as CheckObjectInfoArgs;
            if (check != null) check.CheckState = CheckState;
        }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            var e = CheckInfo;
            e.SetAppearance(PaintAppearance);
            e.Bounds = bounds;
            UpdateCheckProperties(e);
            // The check glyph is always a square of the fixed CheckSize, 1 px in from the left and
            // vertically centred, with a 4 px gap before the caption. DevExpress instead sizes the
            // glyph from the active painter and places it according to the editor's GlyphAlignment
            // setting, which this stub ignores.
            e.GlyphRect = new Rectangle(bounds.X + 1, bounds.Y + (bounds.Height - BaseCheckObjectPainter.CheckSize) / 2, BaseCheckObjectPainter.CheckSize, BaseCheckObjectPainter.CheckSize);
            e.CaptionRect = new Rectangle(e.GlyphRect.Right + 4, bounds.Y, System.Math.Max(0, bounds.Right - e.GlyphRect.Right - 4), bounds.Height);
            if (e.AllowHtmlString && !string.IsNullOrEmpty(e.Caption))
            {
                if (e.StringInfo == null || e.StringInfo.SourceString != e.Caption || e.StringInfo.OriginalBounds.Size != e.CaptionRect.Size)
                    e.StringInfo = StringPainter.Default.Calculate(new StringCalculateArgs(null, PaintAppearance, DefaultTextOptions, e.Caption, e.CaptionRect, null, e.HtmlContext ?? this));
                else
                    StringPainter.Default.UpdateLocation(e.StringInfo, e.CaptionRect);
            }
            else e.StringInfo = null;
        }

        public override Size CalcBestFit(Graphics g)
        {
            var text = OwnerEdit != null ? OwnerEdit.Text : Item == null ? null : Item.Caption;
            var size = string.IsNullOrEmpty(text) ? Size.Empty : Size.Ceiling(g.MeasureString(text, PaintAppearance.Font));
            return new Size(BaseCheckObjectPainter.CheckSize + 2 + (size.Width > 0 ? size.Width + 6 : 0) + ErrorIconBounds.Width, System.Math.Max(BaseCheckObjectPainter.CheckSize + 4, size.Height + 4));
        }
    }
}
