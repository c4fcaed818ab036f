/*
 * Gives handlers the column names and a row of new values; NewValueRow is writable, so a handler
 * may replace the row.
 */
using System;

namespace cyrivo.app.list {

    public sealed class ExternListEditNewValueEventArgs : EventArgs {

        public object[] NewValueRow;
        public readonly string[] Columns;

        public ExternListEditNewValueEventArgs( string[] columns, object[] newValueRow ) {

            this.NewValueRow = newValueRow;
            this.Columns = columns;
        }
    }
}
