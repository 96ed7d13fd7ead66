// Stand-in for DevExpress WinForms: the data controller of a grid view.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseGridController : DataController
    {
    }
}
