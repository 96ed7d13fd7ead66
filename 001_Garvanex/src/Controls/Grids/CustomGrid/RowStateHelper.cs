/*
 * Component that greys out and locks grid rows chosen by a predicate. Once GridView is set, it
 * restyles every cell of a row for which GetIsDisabledDelegate returns true with
 * AppearanceDisabledRow. It also cancels the in-place editor for such a row. Without a delegate,
 * rows are left unchanged.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.CustomGrid
{
    [UsedImplicitly]
    public class RowStateHelper : Component
    {
        private readonly AppearanceObject _appearanceDisabledRow;
        private GridView _gridView;

        public RowStateHelper()
        {
            _appearanceDisabledRow = new AppearanceObject();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceDisabledRow
        {
            get { return _appearanceDisabledRow; }
        }

        [UsedImplicitly]
        public GridView GridView
        {
            get { return _gridView; }
            // Unsubscribes from the previous view before subscribing to the new one. Reassigning
            // the same view therefore keeps a single subscription, and assigning null detaches the
            // helper.
            set
            {
                if (_gridView != null)
                {
                    UnSubscribeEvents(_gridView);
                }

                _gridView = value;

                if(_gridView != null)
                {
                    SubscribeEvents(_gridView);
                }
            }
        }

        /// <summary>
        /// Receives the row object and returns true when that row should be disabled.
        /// </summary>
        public Func<object, bool> GetIsDisabledDelegate { get; set; }

        private void UnSubscribeEvents(GridView view)
        {
            view.RowCellStyle -= view_RowCellStyle;
            view.ShowingEditor -= view_ShowingEditor;
        }

        private void SubscribeEvents(GridView view)
        {
            view.RowCellStyle += view_RowCellStyle;
            view.ShowingEditor += view_ShowingEditor;
        }

        /// <summary>
        /// Checks the focused row of GridView rather than the sender. The result is written to
        /// e.Cancel whenever a row and a delegate exist.
        /// </summary>
        private void view_ShowingEditor(object sender, CancelEventArgs e)
        {
            var row = GridView.GetRow(GridView.FocusedRowHandle);

            if (row != null && GetIsDisabledDelegate != null)
            {
                e.Cancel = GetIsDisabledDelegate(row);
            }
        }

        private void view_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var row = GridView.GetRow(e.RowHandle);

            if (
                row != null &&
                GetIsDisabledDelegate != null &&
                GetIsDisabledDelegate(row)
               )
            {
                // Copies the disabled-row appearance over each cell's appearance for disabled
                // rows.
                e.Appearance.Assign(AppearanceDisabledRow);
            }
        }
    }
}
