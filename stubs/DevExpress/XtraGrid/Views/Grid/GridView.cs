// Stand-in for DevExpress (not served by any registry): the table view of a grid: column captions, one row per
// record; each cell is offered to CustomDrawCell before the default drawing (background and text).
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : Component
    {
        int _FocusedRowHandle;
        GridColumn _FocusedColumn;

        public GridView()
        {
        }

        public GridView(GridControl gridControl)
        {
            gridControl.MainView = this;
        }

        public GridControl GridControl { get; internal set; }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public int RowHeight { get; set; } = 20;

        public int RowCount { get { return GridControl?.pList?.Count ?? 0; } }

        public int FocusedRowHandle
        {
            get { return RowCount == 0 ? GridControl.InvalidRowHandle : _FocusedRowHandle; }
            set { _FocusedRowHandle = value; GridControl?.Invalidate(); }
        }

        public GridColumn FocusedColumn
        {
            get { return _FocusedColumn; }
            set { _FocusedColumn = value; GridControl?.Invalidate(); }
        }

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GridControl.pList[rowHandle];
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[column.FieldName ?? ""];
            return property?.GetValue(row);
        }

        public GridViewInfo GetViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal void pFocusCellAt(Point p)
        {
            GridViewInfo info = GetViewInfo();
            for (int row = 0; row < RowCount; row++)
                foreach (GridColumn column in Columns)
                {
                    GridCellInfo cell = info.GetGridCellInfo(row, column);
                    if (cell != null && cell.Bounds.Contains(p))
                    {
                        _FocusedRowHandle = row;
                        FocusedColumn = column;
                        return;
                    }
                }
        }

        internal void pPaint(Graphics g)
        {
            var cache = new GraphicsCache(g);
            GridViewInfo info = GetViewInfo();
            int x = 0;
            foreach (GridColumn column in Columns)
            {
                if (!column.Visible) continue;
                var header = new GridColumnInfoArgs(column) { Bounds = new Rectangle(x, 0, column.Width, RowHeight), Cache = cache };
                Rectangle r = header.Bounds;
                if (header.AllowColoring) g.FillRectangle(SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(g, column.Caption, GridControl.Font, r, SystemColors.ControlText);
                x += column.Width;
            }
            for (int row = 0; row < RowCount; row++)
                foreach (GridColumn column in Columns)
                {
                    GridCellInfo cell = info.GetGridCellInfo(row, column);
                    if (cell == null) continue;
                    var appearance = new AppearanceObject { BackColor = Color.White, Font = GridControl.Font };
                    var e = new RowCellCustomDrawEventArgs(cache, cell.Bounds, appearance, row, column, cell, pDrawCell);
                    CustomDrawCell?.Invoke(this, e);
                    if (!e.Handled && !e.pDefaultDrawn) pDrawCell(e);
                }
        }

        void pDrawCell(RowCellCustomDrawEventArgs e)
        {
            e.Appearance.FillRectangle(e.Cache, e.Bounds);
            var cell = (GridCellInfo)e.Cell;
            using (var format = e.Appearance.TextOptions.GetStringFormat())
                e.Appearance.DrawString(e.Cache, cell.ViewInfo.DisplayText, cell.CellValueRect, format);
        }
    }
}
