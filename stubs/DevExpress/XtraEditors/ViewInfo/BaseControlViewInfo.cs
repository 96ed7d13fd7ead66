// Stand-in for DevExpress WinForms: the layout values a control is painted from.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseControlViewInfo
    {
        private bool _paintersReady;

        protected BaseControlViewInfo() { }

        protected BaseControlViewInfo(Control owner) { OwnerControlCore = owner; }

        internal Control OwnerControlCore { get; set; }

        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; protected set; }
        public ObjectState State { get; set; }
        public bool IsReady { get; protected set; }
        public virtual bool AllowHtmlString { get { return false; } }

        public TextOptions DefaultTextOptions { get; private set; } = new TextOptions();

        /// <summary>The appearance the next paint uses; rebuilt from the control's appearance on each layout.</summary>
        public AppearanceObject PaintAppearance { get; private set; } = new AppearanceObject();

        public virtual UserLookAndFeel LookAndFeel
        {
            get
            {
                var owner = OwnerControlCore as BaseControl;
                return owner != null ? owner.LookAndFeel : UserLookAndFeel.Default;
            }
        }

        /// <summary>Looks up the painters for the current look-and-feel.</summary>
        protected virtual void UpdatePainters() { }

        /// <summary>Runs the painter update of the most derived slot (see LabelControlViewInfo).</summary>
        internal virtual void UpdatePaintersCore() { UpdatePainters(); }

        internal void EnsurePainters()
        {
            if (_paintersReady) return;
            _paintersReady = true;
            UpdatePaintersCore();
        }

        internal void ResetPainters() { _paintersReady = false; }

        protected virtual AppearanceObject GetSourceAppearance() { return null; }

        /// <summary>Recalculates the layout for the owner's client area.</summary>
        public virtual void CalcViewInfo(Graphics g)
        {
            EnsurePainters();
            var source = GetSourceAppearance();
            if (source != null) PaintAppearance.AssignEffective(source);
            if (OwnerControlCore != null)
            {
                if (PaintAppearance.ForeColor.IsEmpty) PaintAppearance.ForeColor = OwnerControlCore.ForeColor;
                if (PaintAppearance.BackColor.IsEmpty) PaintAppearance.BackColor = OwnerControlCore.BackColor;
                if (!PaintAppearance.Options.UseFont) PaintAppearance.Font = OwnerControlCore.Font;
                Bounds = OwnerControlCore.ClientRectangle;
                if (!OwnerControlCore.Enabled) State = ObjectState.Disabled;
                else if (State == ObjectState.Disabled) State = ObjectState.Normal;
            }
            ClientRect = Bounds;
            CalcClientRect(Bounds);
            IsReady = true;
        }

        protected virtual void CalcClientRect(Rectangle bounds) { }

        public virtual void Offset(int x, int y)
        {
            var b = Bounds;
            b.Offset(x, y);
            Bounds = b;
            var c = ClientRect;
            c.Offset(x, y);
            ClientRect = c;
        }
    }
}
