// Stand-in for DevExpress WinForms: a busy (marquee) bar; Stopped and Paused halt its animation.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class MarqueeProgressBarControl : ProgressBarControl
    {
        // Mono draws no marquee, so the bar's blocks run and restart on a timer instead.
        private readonly Timer _timer = new Timer();

        public MarqueeProgressBarControl()
        {
            _timer.Tick += (s, e) => Bar.Value = Bar.Value >= Bar.Maximum ? Bar.Minimum : System.Math.Min(Bar.Maximum, Bar.Value + 10);
        }

        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }

        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            _timer.Interval = System.Math.Max(1, p.MarqueeAnimationSpeed);
            _timer.Enabled = !p.Paused && !p.Stopped;
            if (p.Stopped) Bar.Value = Bar.Minimum;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }

        internal override void ShowEditValue() { }
    }
}
