/*
 * Grid control whose default view is the one registered as GarvanexGridView, with that registrator
 * added to the views the designer offers. ScaleControl records the last scaling factor. The Load
 * handler multiplies each GarvanexGridView's MinRowHeight by the factor's height, so scaling must
 * happen before Load to take effect; otherwise the factor stays 1 and heights are unchanged.
 * CanPerformKeyDown and PerformKeyDown let outside code ask which keys the grid handles and pass
 * them in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Controls.Grids.CustomGrid
{
    [ToolboxItem(true)]
    public class GarvanexGridControl : GridControl
    {
        #region Fields

        private SizeF _factor = new SizeF(1f, 1f);

        #endregion Fields

        #region ctor

        public GarvanexGridControl()
        {
            base.Load += CustomGridControl_Load;
        }

        #endregion ctor

        #region Methods

        /// <summary>Может ли обработать клавишу? Возвращает true в случае обработки клавиши.</summary>
        /// <param name="e">Параметры</param>
        public virtual bool CanPerformKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;

                default:
                    // Besides the four navigation keys, only Ctrl+Space is accepted. e.Control is
                    // also true when Shift or Alt are held along with Ctrl.
                    return e.KeyCode == Keys.Space && e.Control;
            }
        }

        /// <summary>
        /// Обработать нажатия на клавиши.
        /// </summary>
        /// <param name="e">Параметры клавиши.</param>
        public void PerformKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected override BaseView CreateDefaultView()
        {
            // New grids start with the view registered as GarvanexGridView.
            return CreateView("GarvanexGridView");
        }

        /// <summary>Определяет набор представлений которые будут доступны в IDE.</summary>
        /// <param name="collection">Коллекция зарегистрированных представлений.</param>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            // Calling base first keeps the views it registers available alongside the added one.
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new GarvanexGridViewInfoRegistrator());
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            _factor = factor;
        }

        private void CustomGridControl_Load(object sender, EventArgs e)
        {
            foreach (GarvanexGridView gridView in Views.OfType<GarvanexGridView>())
            {
                // The cast truncates: MinRowHeight 21 at factor 1.25 gives 26.25, stored as 26.
                gridView.MinRowHeight = (int)(gridView.MinRowHeight * _factor.Height);
            }
        }

        #endregion Methods
    }
}
