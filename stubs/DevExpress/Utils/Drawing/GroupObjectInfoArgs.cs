// Stand-in for DevExpress WinForms: painter values of a panel or group box.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GroupObjectInfoArgs : StyleObjectInfoArgs
    {
        public string Caption { get; set; }
        public bool ShowCaption { get; set; }
        internal int BorderWidth { get; set; }
        public Rectangle ClientBounds { get; set; }
        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; }
    }
}
