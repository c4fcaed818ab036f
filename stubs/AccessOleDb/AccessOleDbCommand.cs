// Stand-in for a Jet OLE DB command (not available here): System.Data.SQLite's command on the Access stand-in's
// connection. Jet has no 64-bit integers, so a whole-number scalar (a Count, for example) comes back as Int32.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace AccessOleDb
{
    sealed class AccessOleDbCommand : DbCommand
    {
        readonly AccessOleDbConnection _Connection;
        readonly SQLiteCommand _Command;

        internal AccessOleDbCommand(AccessOleDbConnection connection, SQLiteCommand command)
        {
            _Connection = connection;
            _Command = command;
        }

        public override string CommandText { get { return _Command.CommandText; } set { _Command.CommandText = value; } }
        public override int CommandTimeout { get { return _Command.CommandTimeout; } set { _Command.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _Command.CommandType; } set { _Command.CommandType = value; } }
        public override bool DesignTimeVisible { get { return _Command.DesignTimeVisible; } set { _Command.DesignTimeVisible = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return _Command.UpdatedRowSource; } set { _Command.UpdatedRowSource = value; } }
        /// <summary>
        /// Setting the connection does nothing in this stub, so the command stays on the connection
        /// that created it. A DbCommand such as OleDbCommand instead takes the connection it is
        /// given.
        /// </summary>
        protected override DbConnection DbConnection { get { return _Connection; } set { } }
        protected override DbParameterCollection DbParameterCollection => _Command.Parameters;
        protected override DbTransaction DbTransaction { get { return _Command.Transaction; } set { _Command.Transaction = (SQLiteTransaction)value; } }

        public override void Cancel() => _Command.Cancel();
        public override void Prepare() => _Command.Prepare();
        protected override DbParameter CreateDbParameter() => _Command.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => _Command.ExecuteReader(behavior);
        public override int ExecuteNonQuery() => _Command.ExecuteNonQuery();

        public override object ExecuteScalar()
        {
            object value = _Command.ExecuteScalar();
            return value is long number && number >= int.MinValue && number <= int.MaxValue ? (int)number : value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Command.Dispose();
            base.Dispose(disposing);
        }
    }
}
