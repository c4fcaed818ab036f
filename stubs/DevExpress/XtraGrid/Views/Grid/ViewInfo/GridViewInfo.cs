// Stand-in for DevExpress (not served by any registry): layout of a grid view: a caption row, then one row per
// record, cells side by side in column order.
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo
    {
        readonly GridView _View;

        internal GridViewInfo(GridView view)
        {
            _View = view;
        }

        public GridView View { get { return _View; } }

        /// <summary> Null for a row or column the view does not show. </summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            bool filterRow = rowHandle == GridControl.AutoFilterRowHandle && _View.OptionsView.ShowAutoFilterRow;
            if (!filterRow && (rowHandle < 0 || rowHandle >= _View.RowCount) || column == null || !column.Visible || !_View.Columns.Contains(column)) return null;
            int x = _View.pIndicatorOffset;
            foreach (GridColumn c in _View.Columns)
            {
                if (c == column) break;
                if (c.Visible) x += c.Width;
            }
            var bounds = new Rectangle(x, _View.pRowTop(rowHandle), column.Width, _View.RowHeight);
            RepositoryItem editor = filterRow ? column.pFilterEdit : _View.pCellEdit(rowHandle, column);
            object value = _View.GetRowCellValue(rowHandle, column);
            // laid out at the origin; drawing offsets it to the cell's value area
            BaseEditViewInfo viewInfo = editor.CreateViewInfo();
            viewInfo.Bounds = new Rectangle(Point.Empty, Rectangle.Inflate(bounds, -2, -2).Size);
            viewInfo.EditValue = value;
            viewInfo.DisplayText = column.DisplayFormat.GetDisplayText(value);
            return new GridCellInfo(rowHandle, column, bounds, editor, viewInfo);
        }

        /// <summary> The headers of the visible columns, side by side in the first row. </summary>
        public GridColumnsInfo ColumnsInfo { get { return new GridColumnsInfo(_View); } }

        /// <summary> The height the view needs for its header and all rows (at most the given bounds' height). </summary>
        public int CalcRealViewHeight(Rectangle viewRect)
        {
            return System.Math.Min(viewRect.Height, _View.pRowTop(_View.RowCount));
        }
    }
}
