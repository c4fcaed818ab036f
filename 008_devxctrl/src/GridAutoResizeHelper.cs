using System;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace devx.ctrl
{
    /// <summary>
    /// Hält die Höhe eines Grids ohne senkrechten Scrollbalken so groß wie Kopfzeile und Zeilen zusammen: nach
    /// jedem Wechsel der Datenquelle oder der Zeilenzahl, danach wird OnAutoResizing gerufen.
    /// </summary>
    public sealed class GridAutoResizeHelper : IDisposable
    {
        private GridControl _GridControl;

        public GridAutoResizeHelper(GridControl gridControl)
        {
            _GridControl = gridControl;
            _GridControl.DataSourceChanged += pResize;
            _GridControl.MainView.RowCountChanged += pResize;
        }

        /// <summary>
        /// Wird nach jeder Anpassung der Höhe gerufen.
        /// </summary>
        public Action OnAutoResizing { get; set; }

        public void Dispose()
        {
            if (_GridControl == null) return;
            _GridControl.DataSourceChanged -= pResize;
            _GridControl.MainView.RowCountChanged -= pResize;
            _GridControl = null;
        }

        private void pResize(object sender, EventArgs e)
        {
            var viewInfo = (GridViewInfo)((GridView)_GridControl.MainView).GetViewInfo();
            int height = viewInfo.CalcRealViewHeight(new Rectangle(0, 0, _GridControl.Width, int.MaxValue));
            if (_GridControl.Height != height) _GridControl.Height = height;
            OnAutoResizing?.Invoke();
        }
    }
}
