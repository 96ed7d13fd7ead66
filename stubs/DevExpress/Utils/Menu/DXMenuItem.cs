// Stand-in for DevExpress WinForms: a menu item with a caption and a Click event.
using System;
using System.Drawing;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem : IDisposable
    {
        private bool _enabled = true;
        private bool _visible = true;

        public DXMenuItem() : this(string.Empty) { }

        public DXMenuItem(string caption) { Caption = caption; }

        public DXMenuItem(string caption, EventHandler click) : this(caption)
        {
            if (click != null) Click += click;
        }

        public event EventHandler Click;

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool BeginGroup { get; set; }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        public bool Visible { get { return _visible; } set { _visible = value; } }
        public object Tag { get; set; }

        public virtual void OnClick()
        {
            var handler = Click;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            Click = null;
        }
    }
}
