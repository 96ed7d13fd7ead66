// Stand-in for DevExpress WinForms: the control a group (panel) painter draws.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public interface IPanelControlOwner
    {
        Color GetForeColor();
        void OnCustomDrawElement(ObjectInfoArgs info);
    }
}
