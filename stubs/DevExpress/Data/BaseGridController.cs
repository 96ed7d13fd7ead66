// Stand-in for DevExpress WinForms: the data controller of a grid view.
namespace DevExpress.Data
{
    public class BaseGridController : DataController
    {
    }
}
