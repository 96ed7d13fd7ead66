// Stand-in for DevExpress WinForms: one row of a vertical grid.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        private bool _visible = true;

        internal BaseRow()
        {
            Properties = new RowProperties(this);
        }

        internal RowProperties Properties { get; private set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (Grid != null) Grid.RowsChanged();
            }
        }

        internal VGridControlBase Grid { get; set; }
    }
}
