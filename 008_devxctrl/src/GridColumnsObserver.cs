using System;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace devx.ctrl
{
    /// <summary>
    /// Verteilt die Breite des Grids auf die sichtbaren Spalten (es gibt keinen waagrechten Scrollbalken): Arrange
    /// streckt oder staucht sie im Verhältnis ihrer Breiten, nie unter MinWidth; nach jeder Größenänderung des Grids
    /// von selbst.
    /// </summary>
    public sealed class GridColumnsObserver : IDisposable
    {
        private GridView _GridView;

        public GridColumnsObserver(GridView gridView)
        {
            _GridView = gridView;
            _GridView.GridControl.Resize += pResize;
        }

        public void Dispose()
        {
            if (_GridView == null) return;
            _GridView.GridControl.Resize -= pResize;
            _GridView = null;
        }

        private void pResize(object sender, EventArgs e)
        {
            Arrange();
        }

        public void Arrange()
        {
            if (_GridView == null) return;
            GridColumn[] columns = _GridView.VisibleColumns.ToArray();
            int total = columns.Sum(c => c.Width), width = _GridView.GridControl.ClientSize.Width;
            if (columns.Length == 0 || total <= 0 || width <= 0) return;
            int rest = width;
            for (int i = 0; i < columns.Length; i++)
            {
                // die letzte Spalte nimmt den Rundungsrest
                int w = i == columns.Length - 1 ? rest : columns[i].Width * width / total;
                columns[i].Width = Math.Max(columns[i].MinWidth, w);
                rest -= columns[i].Width;
            }
        }
    }
}
