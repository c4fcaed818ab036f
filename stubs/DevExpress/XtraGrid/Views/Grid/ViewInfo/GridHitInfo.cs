// Stand-in for DevExpress (not served by any registry): what lies under a point of a grid view: a column header, a cell (row and column) or nothing.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, RowCell, EmptyRow, GroupRowExpandButton }

    public class GridHitInfo
    {
        public GridHitInfo(GridHitTest hitTest, int rowHandle, GridColumn column)
        {
            HitTest = hitTest;
            RowHandle = rowHandle;
            Column = column;
        }

        public GridHitTest HitTest { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        /// <summary> On a row (one of its cells). </summary>
        public bool InRow { get { return HitTest == GridHitTest.RowCell; } }
        /// <summary> The point the hit info was calculated for. </summary>
        public System.Drawing.Point HitPoint { get; internal set; }
    }
}
