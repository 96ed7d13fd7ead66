using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridPainter : GridPainter
    {
        #region ctor

        public GarvanexGridPainter(GarvanexGridView view) : base(view)
        {
        }
        #endregion ctor

        #region Public Properties

        /// <summary>
        /// Hides the base View with a typed one; the cast holds because the only constructor takes
        /// a GarvanexGridView.
        /// </summary>
        public new GarvanexGridView View
        {
            get
            {
                return (GarvanexGridView)base.View;
            }
        }

        #endregion Public Properties
    }
}
