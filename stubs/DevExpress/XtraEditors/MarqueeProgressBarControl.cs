// Stand-in for DevExpress WinForms: a busy (marquee) bar; Stopped and Paused halt its animation.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class MarqueeProgressBarControl : ProgressBarControl
    {
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }

        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            Bar.Style = p.Stopped ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
            Bar.MarqueeAnimationSpeed = p.Paused || p.Stopped ? 0 : p.MarqueeAnimationSpeed;
            if (p.Stopped) Bar.Value = Bar.Minimum;
        }

        internal override void ShowEditValue() { }
    }
}
