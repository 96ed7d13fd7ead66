// Stand-in for DevExpress WinForms: layout of a multi-line text editor.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class MemoEditViewInfo : TextEditViewInfo, IHeightAdaptable
    {
        public MemoEditViewInfo(RepositoryItem item) : base(item) { }

        public AppearanceObject Appearance { get { return PaintAppearance; } }

        /// <summary>The height the text needs when wrapped at <paramref name="width"/>.</summary>
        public int CalcHeight(GraphicsCache cache, int width)
        {
            var text = DisplayText;
            if (string.IsNullOrEmpty(text)) text = "W";
            var size = cache.Graphics.MeasureString(text, PaintAppearance.Font, width > 0 ? width : int.MaxValue);
            return (int)System.Math.Ceiling(size.Height) + 2 * BorderWidth + 4;
        }
    }
}
