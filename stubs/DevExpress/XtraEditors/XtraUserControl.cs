// Stand-in for DevExpress WinForms: a user control with appearance and a first-load hook.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class XtraUserControl : UserControl
    {
        private bool _loaded;

        public XtraUserControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance();
            Appearance.PaintChanged += (s, e) => ApplyAppearance();
            LookAndFeel = new UserLookAndFeel(this);
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        private void ApplyAppearance()
        {
            if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.ExplicitFont != null) Font = Appearance.Font;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_loaded) return;
            _loaded = true;
            OnFirstLoad();
        }

        /// <summary>Called once, on the first Load.</summary>
        protected virtual void OnFirstLoad() { }
    }
}
