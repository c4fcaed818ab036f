// Stand-in for DevExpress (not served by any registry): asks for the value a closing popup gives its editor.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);

    public class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }
}
