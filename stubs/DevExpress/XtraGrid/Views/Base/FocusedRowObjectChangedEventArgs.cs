// Stand-in for DevExpress (not served by any registry): another row (record) got the focus.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int rowHandle, object row)
        {
            FocusedRowHandle = rowHandle;
            Row = row;
        }

        public int FocusedRowHandle { get; }
        public object Row { get; }
    }
}
