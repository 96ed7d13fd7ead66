// Stand-in for DevExpress WinForms: layout of a row's indicator cell.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class IndicatorInfo
    {
        public IndicatorInfo()
        {
            ImageIndex = -1;
        }

        public Rectangle Bounds { get; set; }

        /// <summary>0 marks the focused row; -1 shows nothing.</summary>
        public int ImageIndex { get; set; }
    }
}
