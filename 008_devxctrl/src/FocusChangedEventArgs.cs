using System;
using DevExpress.XtraGrid.Columns;

namespace devx.ctrl
{
    /// <summary>
    /// Die fokussierte Zelle eines Grids: Zeile (RowHandle) und Spalte.
    /// </summary>
    public class FocusChangedEventArgs : EventArgs
    {
        public FocusChangedEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }
    }
}
