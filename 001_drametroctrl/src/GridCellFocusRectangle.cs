/*
 * Draws a border around a grid view's focused, editable cell only while the grid or an optional
 * second control has input focus. Enter and Leave handlers on both controls share one flag.
 * Leaving either control, or entering the second one, invalidates just the focused cell's bounds
 * so it repaints. Dispose unhooks every handler, and later calls are ignored.
 */
namespace drametro.ctrl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Drawing;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.Utils;

    public sealed class GridCellFocusRectangle : IDisposable
    {
        private GridView _GridView;
        private bool _Disposed;
        /// <summary>
        /// True while focus is in the grid or the second control, and read by the draw handler.
        /// </summary>
        private bool _IsFocusRightHere = false;
        private Control _SecondControl;

        public GridCellFocusRectangle(GridView gridView, Control secondControl = null)
        {
            _GridView = gridView;
            _GridView.GridControl.Enter += pEnter;
            _GridView.GridControl.Leave += pLeave;
            _GridView.CustomDrawCell += pCustomDrawCell;
            _SecondControl = secondControl;
            if (_SecondControl != null)
            {
                _SecondControl.Enter += p2ndControlEnter;
                _SecondControl.Leave += pLeave;
            }
        }

        public void Dispose()
        {
            try
            {
                if (_Disposed) return;
                _GridView.GridControl.Enter -= pEnter;
                _GridView.GridControl.Leave -= pLeave;
                _GridView.CustomDrawCell -= pCustomDrawCell;
                _GridView = null;
                if (_SecondControl != null)
                {
                    _SecondControl.Enter -= p2ndControlEnter;
                    _SecondControl.Leave -= pLeave;
                    _SecondControl = null;
                }
            }
            finally
            {
                // This is set in finally, so the object counts as disposed even if unhooking
                // throws.
                _Disposed = true;
            }
        }

        private void pEnter(object sender, EventArgs e)
        {
            _IsFocusRightHere = true;
        }

        private void p2ndControlEnter(object sender, EventArgs e)
        {
            // Unlike pEnter, this also repaints the focused cell, so the border shows while focus
            // is in the second control.
            _IsFocusRightHere = true;
            pInvalidateFocusedCell();
        }


        private void pLeave(object sender, EventArgs e)
        {
            // The flag is cleared before the disposed check, and the repaint then draws the cell
            // without its border.
            _IsFocusRightHere = false;
            if (_Disposed) return;
            pInvalidateFocusedCell();
        }

        private void pInvalidateFocusedCell()
        {
            var r = pGetCellRect(_GridView.FocusedRowHandle, _GridView.FocusedColumn);
            if (!r.Equals(Rectangle.Empty)) _GridView.GridControl.Invalidate(r);
        }

        private Rectangle pGetCellRect(int rowHandle, GridColumn column)
        {
            // int.MinValue is DevExpress's invalid row handle. With it, or with no focused column,
            // there is no cell to invalidate.
            if (rowHandle == int.MinValue || column == null) return Rectangle.Empty;
            var info = (GridViewInfo)_GridView.GetViewInfo();
            var ci = info.GetGridCellInfo(rowHandle, column);
            if (ci != null) return ci.Bounds;
            return Rectangle.Empty;
        }

        private void pCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the focused cell of an editable column gets custom drawing, and every other
            // cell keeps the default drawing.
            if (_Disposed
            || e.RowHandle != _GridView.FocusedRowHandle
            || e.Column != _GridView.FocusedColumn
            || _GridView.FocusedRowHandle == int.MinValue
            || !e.Column.OptionsColumn.AllowEdit) return;
            if (_IsFocusRightHere)
            {
                e.DefaultDraw();
                GridCellBorderDrawHelper.DrawCellBorder(e, GridCellBorderDrawHelper.DefaultCellBorderColor);
                // Handled tells the grid the cell is already painted, so its default drawing does
                // not cover the border.
                e.Handled = true;
            }
        }
    }
}
