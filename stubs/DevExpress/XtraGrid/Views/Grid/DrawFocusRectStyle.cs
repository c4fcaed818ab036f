// Stand-in for DevExpress (not served by any registry): how a view marks the focused cell or row.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
}
