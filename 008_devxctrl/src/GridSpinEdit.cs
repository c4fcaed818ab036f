/*
 * For a RepositoryItemSpinEdit, draws the spin-edit cell under the mouse with its full editor
 * look, including the spin buttons, even though the cell is not being edited. MouseMove records
 * the hovered spin cell as a row handle and column and invalidates the view. CustomDrawCell then
 * paints that one cell from a cloned spin view info, unless it is the focused cell. For any other
 * repository type, no handlers are attached.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace devx.ctrl
{
  public class GridSpinEdit : System.IDisposable
  {
    #region Fields

    private GridColumn _ColumnByMouse;
    private GridView _GridView;
    /// <summary>
    /// -1 together with a null column means no spin cell is under the mouse.
    /// </summary>
    private int _RowHandleByMouse = -1;

    #endregion Fields

    #region Constructors

    public GridSpinEdit(GridView gridView, RepositoryItem repository)
    {
      _GridView = gridView;
      pHookSpinEdit(repository);
    }

    #endregion Constructors

    public void Dispose()
    {
      // With the view set to null, both attached handlers return immediately.
      _GridView = null;
      _ColumnByMouse = null;
    }

    public void Reset()
    {
      _ColumnByMouse = null;
      _RowHandleByMouse = -1;
    }

    private void pHookSpinEdit(RepositoryItem repository)
    {
      if (repository is RepositoryItemSpinEdit)
      {
        pDelegateMouseMove();
        pDelegateCustomDrawCell();
      }
    }

    private void pDelegateMouseMove()
    {
      _GridView.MouseMove += delegate (object sender, MouseEventArgs e)
          {
            if (_GridView is null)
              return;
            var hit = _GridView.CalcHitInfo(e.Location);
            // pGetCellEditor yields null when the grid has no cell info for the hit, so the `is`
            // test fails and the hover is cleared.
            if (hit.InRowCell && pGetCellEditor(hit.RowHandle, hit.Column) is RepositoryItemSpinEdit)
            {
              _RowHandleByMouse = hit.RowHandle;
              _ColumnByMouse = hit.Column;
            }
            else
            {
              _RowHandleByMouse = -1;
              _ColumnByMouse = null;
            }

            // The whole view is invalidated on every move, so the previously hovered cell is also
            // repainted in its plain form.
            _GridView.Invalidate();
          };
    }

    private void pDelegateCustomDrawCell()
    {
      _GridView.CustomDrawCell += delegate (object sender, RowCellCustomDrawEventArgs e)
          {
            if (_GridView is null)
              return;
            if (e.RowHandle == _RowHandleByMouse && e.Column == _ColumnByMouse && pGetCellEditor(_RowHandleByMouse, _ColumnByMouse) is RepositoryItemSpinEdit)
            {
              // The focused cell is left to the grid's own drawing.
              if (e.RowHandle != _GridView.FocusedRowHandle || e.Column != _GridView.FocusedColumn)
              {
                var info = (GridCellInfo)e.Cell;
                var vi = info.ViewInfo as DevExpress.XtraEditors.ViewInfo.BaseSpinEditViewInfo;
                // Cloning keeps the offset, text and alignment changes below from altering the
                // view info the grid uses for the cell.
                vi = (DevExpress.XtraEditors.ViewInfo.BaseSpinEditViewInfo)(vi.Clone());
                if (!info.CellValueRect.IsEmpty)
                  vi.Offset(info.CellValueRect.Location);
                vi.SetDisplayText(e.DisplayText);
                // Full detail level is what makes the spin buttons part of the painted editor.
                vi.DetailLevel = DevExpress.XtraEditors.Controls.DetailLevel.Full;
                vi.CalcViewInfo(e.Graphics);

                // centering display text
                vi.PaintAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                // Copies the cell's own back color so the row and selection appearance are
                // preserved under the editor drawing.
                vi.Appearance.BackColor = info.Appearance.BackColor;
                vi.UpdatePaintAppearance();
                vi.Painter.Draw(new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(vi, e.Cache, vi.Bounds));
                e.Handled = true;
              }
            }
          };
    }

    private RepositoryItem pGetCellEditor(int rowHandle, GridColumn column)
    {
      return pGetGridCellInfo(rowHandle, column)?.Editor;
    }

    private GridCellInfo pGetGridCellInfo(int rowHandle, GridColumn column)
    {
      return ((GridViewInfo)_GridView.GetViewInfo()).GetGridCellInfo(rowHandle, column);
    }
  }
}
