/*
 * Grid column that adds a getter and a setter delegate over object values; this class only stores
 * them.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexUnboundGridColumn : GarvanexGridColumn
    {
        #region Public Properties

        public Func<object, object> GetterDelegate { get; set; }

        public Action<object, object> SetterDelegate { get; set; }

        #endregion Public Properties
    }
}
