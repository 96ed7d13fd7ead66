// Stand-in for DevExpress WinForms: a context menu of bar items, shown through a ContextMenuStrip.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip _strip;

        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo();
        }

        public LinksInfo LinksPersistInfo { get; private set; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        /// <summary>Shows the menu at a screen point.</summary>
        internal void ShowPopup(Point screenPoint)
        {
            GetContextMenuStrip().Show(screenPoint);
        }

        /// <summary>The strip that shows the menu; its entries are rebuilt from the links each time it opens.</summary>
        internal ContextMenuStrip GetContextMenuStrip()
        {
            if (_strip != null) return _strip;
            _strip = new ContextMenuStrip();
            _strip.Opening += (s, e) =>
            {
                FillStrip();
                e.Cancel = _strip.Items.Count == 0;
            };
            return _strip;
        }

        private void FillStrip()
        {
            _strip.Items.Clear();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                var item = link.Item;
                if (item == null) continue;
                var entry = new ToolStripMenuItem(item.Caption ?? item.Name) { Enabled = item.Enabled };
                entry.Click += (s, e) => item.PerformClick();
                _strip.Items.Add(entry);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _strip != null)
            {
                _strip.Dispose();
                _strip = null;
            }
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
