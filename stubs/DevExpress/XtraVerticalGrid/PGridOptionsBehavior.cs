// Stand-in for DevExpress WinForms: behaviour options of a property grid.
namespace DevExpress.XtraVerticalGrid
{
    public class PGridOptionsBehavior
    {
        public PGridOptionsBehavior()
        {
            PropertySort = PropertySort.Alphabetical;
        }

        public PropertySort PropertySort { get; set; }
    }
}
