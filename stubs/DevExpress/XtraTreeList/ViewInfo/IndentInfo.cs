// Stand-in for DevExpress WinForms: layout of a row's tree indent.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class IndentInfo
    {
        public Rectangle Bounds { get; set; }
        public int LevelWidth { get; set; }
        public Brush TreeLineBrush { get; set; }
    }
}
