// Stand-in for DevExpress WinForms: a layout whose height follows its text at a width.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public interface IHeightAdaptable
    {
        int CalcHeight(GraphicsCache cache, int width);
    }
}
