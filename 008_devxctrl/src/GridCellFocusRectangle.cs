/*
 * Draws a border around the focused cell of an editable column, but only while the grid or the
 * optional second control has focus. Enter and Leave on either control set a shared flag and
 * repaint the focused cell. CustomDrawCell then reads the flag: it draws the cell normally and
 * adds the border. Dispose unhooks every handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace devx.ctrl
{
    /// <summary>
    /// Umrandet die fokussierte Zelle einer editierbaren Spalte, solange das Grid oder das zweite Control (etwa der
    /// darübergelegte Editor) den Fokus hat. Dispose hängt alle Handler wieder ab. Zwilling von
    /// drametro.ctrl.GridCellFocusRectangle (001).
    /// </summary>
    public sealed class GridCellFocusRectangle : IDisposable
    {
        private static readonly Color _BorderColor = Color.FromArgb(0, 0, 192);
        private GridView _GridView;
        private Control _SecondControl;
        /// <summary>
        /// Set by Enter and cleared by Leave on either watched control. It is read when each cell
        /// is drawn.
        /// </summary>
        private bool _IsFocusRightHere;

        public GridCellFocusRectangle(GridView gridView, Control secondControl = null)
        {
            _GridView = gridView;
            _SecondControl = secondControl;
            _GridView.GridControl.Enter += pEnter;
            _GridView.GridControl.Leave += pLeave;
            _GridView.CustomDrawCell += pCustomDrawCell;
            // Without a second control, only the grid's own focus counts.
            if (_SecondControl == null) return;
            _SecondControl.Enter += pEnter;
            _SecondControl.Leave += pLeave;
        }

        public void Dispose()
        {
            // After the first Dispose, _GridView is null, so later calls return at once.
            if (_GridView == null) return;
            _GridView.GridControl.Enter -= pEnter;
            _GridView.GridControl.Leave -= pLeave;
            _GridView.CustomDrawCell -= pCustomDrawCell;
            _GridView = null;
            if (_SecondControl == null) return;
            _SecondControl.Enter -= pEnter;
            _SecondControl.Leave -= pLeave;
            _SecondControl = null;
        }

        private void pEnter(object sender, EventArgs e)
        {
            _IsFocusRightHere = true;
            // Repainting the focused cell makes the border appear or vanish right away, without
            // waiting for the next redraw.
            pInvalidateFocusedCell();
        }

        private void pLeave(object sender, EventArgs e)
        {
            _IsFocusRightHere = false;
            pInvalidateFocusedCell();
        }

        private void pInvalidateFocusedCell()
        {
            // There is nothing to repaint when no row or column is focused, or after Dispose.
            if (_GridView == null || _GridView.FocusedRowHandle == GridControl.InvalidRowHandle || _GridView.FocusedColumn == null) return;
            GridCellInfo cell = ((GridViewInfo)_GridView.GetViewInfo()).GetGridCellInfo(_GridView.FocusedRowHandle, _GridView.FocusedColumn);
            // Inflating the bounds by 1 pixel on each side also repaints a border lying on the
            // cell edge. For example, 100x20 bounds become 102x22.
            if (cell != null) _GridView.GridControl.Invalidate(Rectangle.Inflate(cell.Bounds, 1, 1));
        }

        private void pCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // nur die fokussierte Zelle einer editierbaren Spalte, und nur solange der Fokus hier ist
            if (!_IsFocusRightHere || e.RowHandle != _GridView.FocusedRowHandle || e.Column != _GridView.FocusedColumn
                || !e.Column.OptionsColumn.AllowEdit) return;
            // The normal content is drawn first so the border lies on top. Handled stops the grid
            // from drawing the cell again over it.
            e.DefaultDraw();
            GridCellBorderDrawHelper.DrawCellBorder(e, _BorderColor);
            e.Handled = true;
        }
    }
}
