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
            if (rowHandle < 0 || rowHandle >= _View.RowCount || column == null || !column.Visible || !_View.Columns.Contains(column)) return null;
            int x = 0;
            foreach (GridColumn c in _View.Columns)
            {
                if (c == column) break;
                if (c.Visible) x += c.Width;
            }
            var bounds = new Rectangle(x, _View.RowHeight * (rowHandle + 1), column.Width, _View.RowHeight);
            RepositoryItem editor = column.ColumnEdit ?? new RepositoryItemTextEdit();
            object value = _View.GetRowCellValue(rowHandle, column);
            var viewInfo = new BaseEditViewInfo(editor) { Bounds = bounds, EditValue = value, DisplayText = value?.ToString() ?? "" };
            return new GridCellInfo(rowHandle, column, bounds, editor, viewInfo);
        }
    }
}
