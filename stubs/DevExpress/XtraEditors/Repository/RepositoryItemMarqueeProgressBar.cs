// Stand-in for DevExpress WinForms: settings of a marquee (busy) bar.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar : RepositoryItemProgressBar
    {
        private bool _paused;
        private bool _stopped;

        public RepositoryItemMarqueeProgressBar() { MarqueeAnimationSpeed = 100; }

        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }

        public bool Paused { get { return _paused; } set { _paused = value; OnPropertiesChanged(); } }
        public bool Stopped { get { return _stopped; } set { _stopped = value; OnPropertiesChanged(); } }
        /// <summary>
        /// Internal here; public in DevExpress.
        /// </summary>
        internal int MarqueeAnimationSpeed { get; set; }
    }
}
