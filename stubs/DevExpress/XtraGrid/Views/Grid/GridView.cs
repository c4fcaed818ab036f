// Stand-in for DevExpress (not served by any registry): the table view of a grid: column captions, one row per
// record; each cell is offered to CustomDrawCell before the default drawing (background and text), each header to
// CustomDrawColumnHeader. A click focuses the cell under it; a new data source focuses the first visible cell. No
// in-place editors are opened (the auto-filter row excepted, see GridView.Rows.cs) and SortInfo is kept, not applied.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : BaseView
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

        public GridControl GridControl { get; set; }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        /// <summary>
        /// Rows here have a fixed height of 20 pixels unless it is set, unlike DevExpress, whose
        /// default of -1 lets the grid compute the row height from its font and content.
        /// </summary>
        public int RowHeight { get; set; } = 20;

        /// <summary> The rows shown: those of the data source that fit the filters. </summary>
        public int RowCount { get { return pRows.Count; } }

        public int FocusedRowHandle
        {
            get { return _FocusedRowHandle == GridControl.AutoFilterRowHandle ? _FocusedRowHandle : RowCount == 0 ? GridControl.InvalidRowHandle : _FocusedRowHandle; }
            set
            {
                int previous = FocusedRowHandle;
                bool changed = _FocusedRowHandle != value;
                _FocusedRowHandle = value;
                if (value != GridControl.AutoFilterRowHandle) HideEditor();
                GridControl?.Invalidate();
                if (changed) FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
                if (changed) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, FocusedRowHandle));
            }
        }

        public GridColumn FocusedColumn
        {
            get { return _FocusedColumn; }
            set
            {
                GridColumn previous = _FocusedColumn;
                _FocusedColumn = value;
                GridControl?.Invalidate();
                if (previous != value) FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value));
            }
        }

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        readonly HeaderObjectPainter _HeaderPainter = new HeaderObjectPainter();
        int _LastRowCount;

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        /// <summary> Raised when a click lands on a cell; no in-place editor follows here. </summary>
        public event CancelEventHandler ShowingEditor;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event EventHandler RowCountChanged;
        /// <summary> Raised after sorting; the rows are not sorted here, so never. </summary>
        public event EventHandler EndSorting;

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }

        /// <summary> The shown columns, by VisibleIndex. </summary>
        public List<GridColumn> VisibleColumns { get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); } }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount ? pRows[rowHandle] : null;
        }

        public object FocusedValue
        {
            get { return FocusedColumn == null || GetRow(FocusedRowHandle) == null ? null : GetRowCellValue(FocusedRowHandle, FocusedColumn); }
        }

        /// <summary> Writes the value into the row's field (converted to the field's type) and redraws. </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle == GridControl.AutoFilterRowHandle) { pSetAutoFilterValue(column, value); return; }
            object row = GetRow(rowHandle);
            PropertyDescriptor property = row == null ? null : TypeDescriptor.GetProperties(row)[column.FieldName ?? ""];
            if (property == null || property.IsReadOnly) return;
            if (value != null && !property.PropertyType.IsInstanceOfType(value)) value = property.Converter.ConvertFrom(value);
            property.SetValue(row, value);
            GridControl.Invalidate();
        }

        /// <summary> Writes the value of a toggled check box cell into its row (see pToggleCheckCell). </summary>
        public bool PostEditor()
        {
            pPostCheckCell();
            return true;
        }

        /// <summary> Reads the rows again. </summary>
        public void RefreshData()
        {
            _Rows = null;
            pCheckRowCount();
            GridControl?.Invalidate();
        }

        public void Invalidate()
        {
            GridControl?.Invalidate();
        }

        public void InvalidateColumnHeader(GridColumn column)
        {
            GridColumnInfoArgs header = GetViewInfo().ColumnsInfo[column];
            if (header != null) GridControl?.Invalidate(header.Bounds);
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            GridViewInfo info = GetViewInfo();
            foreach (GridColumn column in Columns)
            {
                GridColumnInfoArgs header = info.ColumnsInfo[column];
                if (header != null && header.Bounds.Contains(pt)) return new GridHitInfo(GridHitTest.Column, GridControl.InvalidRowHandle, column) { HitPoint = pt };
                GridCellInfo filterCell = info.GetGridCellInfo(GridControl.AutoFilterRowHandle, column);
                if (filterCell != null && filterCell.Bounds.Contains(pt)) return new GridHitInfo(GridHitTest.RowCell, GridControl.AutoFilterRowHandle, column) { HitPoint = pt };
                for (int row = 0; row < RowCount; row++)
                {
                    GridCellInfo cell = info.GetGridCellInfo(row, column);
                    if (cell != null && cell.Bounds.Contains(pt)) return new GridHitInfo(GridHitTest.RowCell, row, column) { HitPoint = pt };
                }
            }
            return new GridHitInfo(pt.Y >= pRowTop(RowCount) ? GridHitTest.EmptyRow : GridHitTest.None, GridControl.InvalidRowHandle, null) { HitPoint = pt };
        }

        /// <summary> The column's editor settings, as CustomRowCellEdit leaves them for the cell. </summary>
        internal RepositoryItem pCellEdit(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.RealColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem ?? column.RealColumnEdit;
        }

        /// <summary> A new data source: the first visible cell gets the focus. </summary>
        internal void pDataSourceChanged()
        {
            _Rows = null;
            _FocusedRowHandle = -1;
            pCheckRowCount();
            if (RowCount == 0) return;
            FocusedRowHandle = 0;
            if (FocusedColumn == null) FocusedColumn = VisibleColumns.FirstOrDefault();
        }

        void pCheckRowCount()
        {
            if (RowCount == _LastRowCount) return;
            _LastRowCount = RowCount;
            RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (rowHandle == GridControl.AutoFilterRowHandle) return column.FilterInfo.Value;
            return pValue(GetRow(rowHandle), column.FieldName);
        }

        /// <summary>
        /// This stub builds a new GridViewInfo on each call, so layout computed through one result
        /// is not seen through the next; DevExpress instead returns the view's own view info
        /// object.
        /// </summary>
        public GridViewInfo GetViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal void pFocusCellAt(Point p)
        {
            GridViewInfo info = GetViewInfo();
            for (int row = OptionsView.ShowAutoFilterRow ? GridControl.AutoFilterRowHandle : 0; row < RowCount; row = row < 0 ? 0 : row + 1)
                foreach (GridColumn column in Columns)
                {
                    GridCellInfo cell = info.GetGridCellInfo(row, column);
                    if (cell != null && cell.Bounds.Contains(p))
                    {
                        if (row == GridControl.AutoFilterRowHandle)
                        {
                            FocusedRowHandle = row;
                            FocusedColumn = column;
                            ShowEditor();
                            return;
                        }
                        FocusedRowHandle = row;
                        FocusedColumn = column;
                        var showing = new CancelEventArgs();
                        ShowingEditor?.Invoke(this, showing);
                        if (!showing.Cancel) pToggleCheckCell(row, column);
                        return;
                    }
                }
        }

        internal void pPaint(Graphics g)
        {
            var cache = new GraphicsCache(g);
            GridViewInfo info = GetViewInfo();
            foreach (GridColumn column in Columns)
            {
                if (!column.Visible) continue;
                GridColumnInfoArgs header = info.ColumnsInfo[column];
                header.Cache = cache;
                var e = new ColumnHeaderCustomDrawEventArgs(cache, header, _HeaderPainter);
                CustomDrawColumnHeader?.Invoke(this, e);
                if (!e.Handled) _HeaderPainter.DrawObject(header);
            }
            for (int row = OptionsView.ShowAutoFilterRow ? GridControl.AutoFilterRowHandle : 0; row < RowCount; row = row < 0 ? 0 : row + 1)
            {
                pPaintIndicator(cache, row);
                AppearanceObject rowStyle = pRowStyle(row);
                foreach (GridColumn column in Columns)
                {
                    GridCellInfo cell = info.GetGridCellInfo(row, column);
                    if (cell == null) continue;
                    var appearance = new AppearanceObject { BackColor = Color.White, Font = GridControl.Font };
                    pApplyCellStyle(appearance, rowStyle, row, column);
                    var e = new RowCellCustomDrawEventArgs(cache, cell.Bounds, appearance, row, column, cell, pDrawCell);
                    CustomDrawCell?.Invoke(this, e);
                    if (!e.Handled && !e.pDefaultDrawn) pDrawCell(e);
                }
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
