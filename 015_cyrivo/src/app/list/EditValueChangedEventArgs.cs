/*
 * Carries the list that raised the edit plus parallel arrays, column names and their new values,
 * to event handlers; unlike the arrays, Sender is not readonly.
 */
using System;

namespace cyrivo.app.list {
    
    public sealed class EditValueChangedEventArgs : EventArgs {

        public IExternList Sender;
        public readonly string[] Columns;
        public readonly object[] Values;

        public EditValueChangedEventArgs( IExternList sender, string[] columns, object[] values ) {

            this.Sender = sender;
            this.Columns = columns;
            this.Values = values;
        }
    }
}
