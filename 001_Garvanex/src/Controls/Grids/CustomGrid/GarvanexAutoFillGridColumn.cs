/*
 * Turning IsAutoFill on in a loaded view clears the flag on any other flagged column in the same
 * view, which then best-fits itself, and sets this column's Width to 1. Turning it off best-fits
 * this column. MinWidth accepts values down to 1 by writing the base column's private field.
 */
using System.Linq;
using System.Reflection;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexAutoFillGridColumn : GarvanexGridColumn
    {
        private bool _isAutoFill;

        public bool IsAutoFill
        {
            get
            {
                return _isAutoFill;
            }
            set
            {
                _isAutoFill = value;

                UpdateAutoFill();
            }
        }

        public override int MinWidth
        {
            get
            {
                return base.MinWidth;
            }
            set
            {
                // Values below 1 are raised to 1, so 0 or -5 both become 1.
                if (value < 1)
                {
                    value = 1;
                }
                // The private field is written through reflection and OnChanged is raised by hand;
                // if the field is not found, the base setter gets the clamped value.
                var field = typeof(GridColumn).GetField("minWidth", BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(this, value);
                    OnChanged();
                    return;
                }

                base.MinWidth = value;
            }
        }

        protected virtual void UpdateAutoFill()
        {
            if (IsLoading || View == null)
            {
                return;
            }

            if (_isAutoFill)
            {
                // SingleOrDefault throws if more than one other column is flagged. Clearing the
                // found column re-enters UpdateAutoFill on it, which takes the BestFit branch.
                GarvanexAutoFillGridColumn auto = View.Columns.OfType<GarvanexAutoFillGridColumn>().SingleOrDefault(x => x != this && x.IsAutoFill);
                if (auto != null)
                {
                    auto.IsAutoFill = false;
                }
                Width = 1;
            }
            else
            {
                this.BestFit();
            }
        }
    }
}
