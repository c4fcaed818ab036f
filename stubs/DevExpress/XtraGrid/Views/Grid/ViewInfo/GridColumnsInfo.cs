// Stand-in for DevExpress (not served by any registry): the header of each visible column of a grid view, side by
// side in the first row.
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridColumnsInfo
    {
        readonly GridView _View;

        internal GridColumnsInfo(GridView view)
        {
            _View = view;
        }

        /// <summary> Null for a column the view does not show. </summary>
        public GridColumnInfoArgs this[GridColumn column]
        {
            get
            {
                if (column == null || !column.Visible || !_View.Columns.Contains(column)) return null;
                int x = _View.pIndicatorOffset;
                foreach (GridColumn c in _View.Columns)
                {
                    if (c == column) break;
                    if (c.Visible) x += c.Width;
                }
                var header = new GridColumnInfoArgs(column) { Bounds = new Rectangle(x, 0, column.Width, _View.RowHeight) };
                if (_View.GridControl != null) header.Appearance.Font = _View.GridControl.Font;
                return header;
            }
        }
    }
}
