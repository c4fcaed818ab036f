using System.Data.SQLiteServer.IO.DataBlocks;
using System.Data.SQLiteServer.IO.Tcp;

namespace System.Data.SQLiteServer {
    /// <summary>
    /// The execution types supported by the protocol.
    /// </summary>
    enum ExecutionType {
        ExecuteOnly,
        SchemaOnly,
        FirstValue,
        FirstRow,
        FirstResultSet,
        FullData
    }

    /// <summary>
    /// Provides functionality for executing an SQL job on an SQLite server through and SQLiteServerConnection.
    /// </summary>
    public class SQLiteServerCommand : IDbCommand {
        bool _isDisposed;
        string _commandText;
        /// <summary>
        /// Milliseconds. Matches the connection's DEFAULT_COMMAND_TIMEOUT for commands built
        /// without a connection.
        /// </summary>
        int _commandTimeout = SQLiteServerConnection.DEFAULT_COMMAND_TIMEOUT;
        SQLiteServerConnection _connection;
        SQLiteServerParameterCollection _parameters;
        TcpApiCallResult _result;

        /// <summary>
        /// Initializes an SQLiteServerCommand object.
        /// </summary>
        public SQLiteServerCommand() {
            _commandText = string.Empty;
            _parameters = new SQLiteServerParameterCollection();
        }

        /// <summary>
        /// Initializes and SQLiteServerCommand object with a specified command text.
        /// </summary>
        /// <param name="commandText">The command text to execute against the database.</param>
        public SQLiteServerCommand(string commandText)
        : this() {
            CommandText = commandText;
        }

        /// <summary>
        /// Initializes and SQLiteServerCommand object with a specified command text and SQLiteServerConnection object.
        /// </summary>
        /// <param name="commandText">The command text to execute against the database.</param>
        /// <param name="connection">The SQLiteServerConnection object to execute the command through.</param>
        public SQLiteServerCommand(string commandText, SQLiteServerConnection connection)
        : this(commandText) {
            // The timeout is copied once from the connection's "Default Timeout" parameter. Later
            // changes on the connection don't reach this command.
            CommandTimeoutMilliseconds = connection.CommandTimeoutMilliseconds;
            Connection = connection;
        }

        /// <summary>
        /// The finalizer only marks the command disposed.
        /// </summary>
        ~SQLiteServerCommand() {
            Dispose(false);
        }

        /// <summary>
        /// Sends the command text, the execution type and every parameter to the server in one
        /// call. The result is stored in _result, where RecordsAffected, the readers and the timing
        /// properties read it.
        /// </summary>
        void Execute(ExecutionType executionType) {
            CheckDisposed();

            // A command without a connection and a command on a closed connection fail the same
            // way, before anything is sent.
            if ((_connection == null) || (_connection.State != ConnectionState.Open)) {
                throw new InvalidOperationException("Failed to execute command. The connection isn't open.");
            }

            var call = new TcpApiCall("executeCommand", _commandTimeout);
            var container = call.ArgumentsBlock;
            container.ChildBlocks.Add(new StringDataBlock("command", _commandText));
            // The execution type goes over the wire as its integer value, so the order of
            // ExecutionType members must stay as it is.
            container.ChildBlocks.Add(new Int32DataBlock("type", (int)executionType));

            var paramsContainer = new ContainerDataBlock("params");
            container.ChildBlocks.Add(paramsContainer);

            foreach (SQLiteServerParameter parameter in _parameters) {
                var paramContainer = new ContainerDataBlock("param");
                paramsContainer.ChildBlocks.Add(paramContainer);
                paramContainer.ChildBlocks.Add(new StringDataBlock("name", parameter.ParameterName));
                // Each parameter is sent as its name and its encoded value. The order follows the
                // parameter collection.
                paramContainer.ChildBlocks.Add(new BinaryDataBlock("data", DataTypes.SQLiteValue.FromParameter(parameter).Encode()));
            }

            _result = _connection.ApiConnection.Execute(call);

            // One insert id may come back per statement. Only the last one is kept on the
            // connection. With no ids, the connection's previous LastInsertRowId stays as it was.
            var ids = _result.ResultBlock.GetInt64List("command/meta/insertid");

            if (ids.Count > 0) {
                // This setter needs the connection to be open. That holds here because Execute
                // checked State at its start.
                _connection.LastInsertRowId = ids[ids.Count - 1];
            }
        }

        void CheckDisposed() {
            if (_isDisposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// Only sets the flag. Dispose and the finalizer both end here, and a second call returns
        /// at once.
        /// </summary>
        void Dispose(bool disposing) {
            if (_isDisposed) {
                return;
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Used by the data reader to reach the raw server response.
        /// </summary>
        internal TcpApiCallResult Result {
            get {
                CheckDisposed();

                return _result;
            }
        }

        /// <summary>
        /// Gets or sets the SQL job to execute on the server.
        /// </summary>
        public string CommandText {
            get {
                CheckDisposed();

                return _commandText;
            }

            set {
                CheckDisposed();

                if (value == null) {
                    throw new ArgumentNullException("Failed to set command text. The command text is null.");
                }

                _commandText = value;
            }
        }

        /// <summary>
        /// Gets or sets the time in seconds to wait for the job to quit executing on the server.
        /// </summary>
        public int CommandTimeout {
            get {
                CheckDisposed();

                // Integer division truncates. 5000 ms reads as 5 seconds, and 2500 ms reads as 2.
                return _commandTimeout / 1000;
            }

            set {
                CheckDisposed();

                // Seconds are stored as milliseconds, so 3 becomes 3000. In an unchecked context a
                // value above 2147483 wraps around.
                _commandTimeout = value * 1000;
            }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds to wait for the job to quit executing on the server.
        /// </summary>
        public int CommandTimeoutMilliseconds {
            get {
                CheckDisposed();

                return _commandTimeout;
            }

            set {
                CheckDisposed();

                _commandTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the job to execute on the server.
        /// </summary>
        /// <remarks>
        /// Command type other than text will NOT be supported.
        /// </remarks>
        public CommandType CommandType {
            get {
                CheckDisposed();

                // Always Text, whatever was assigned.
                return CommandType.Text;
            }

            set {
                CheckDisposed();

                if (value != CommandType.Text) {
                    throw new NotSupportedException("Failed to set command type. CommandType.Text is the only supported command type.");
                }
            }
        }

        /// <summary>
        /// the SQLiteServerConnection to use when executing a command.
        /// </summary>
        public IDbConnection Connection {
            get {
                CheckDisposed();

                return _connection;
            }

            set {
                CheckDisposed();

                // A null value fails the type test as well, so the connection can't be cleared
                // through this setter.
                if (value is SQLiteServerConnection) {
                    _connection = (SQLiteServerConnection)value;
                }
                else {
                    throw new ArgumentException("Failed to set connection. The connection must be an SQLiteServerConnection.");
                }
            }
        }

        /// <summary>
        /// Gets the parameters to use when executing a command.
        /// </summary>
        public IDataParameterCollection Parameters {
            get {
                CheckDisposed();

                return _parameters;
            }
        }

        /// <summary>
        /// The SQLiteServerTransaction used by the command.
        /// </summary>
        /// <remarks>
        /// This property is ready-only, as transactions are controlled through the SQLiteServerConnection object used when writing commands.
        /// </remarks>
        public IDbTransaction Transaction {
            get {
                CheckDisposed();

                // The transaction always comes from the connection. This command keeps no
                // transaction of its own.
                return _connection.Transaction;
            }

            set {
                CheckDisposed();

                // Assigning the transaction the connection already holds is accepted and changes
                // nothing. Any other value throws.
                if (value != _connection.Transaction) {
                    throw new InvalidOperationException("Failed to set transaction. Command transactions are read-only.");
                }
            }
        }

        /// <summary>
        /// Gets or sets how command results are applied to the DataRow when used by System.ComponentModel.
        /// </summary>
        public UpdateRowSource UpdatedRowSource {
            get {
                CheckDisposed();

                // Always None. Only None is accepted by the setter.
                return UpdateRowSource.None;
            }

            set {
                CheckDisposed();

                if (value != UpdateRowSource.None) {
                    throw new NotSupportedException("Failed to set updated row source. UpdateRowSource.None is the only supported updated row source.");
                }
            }
        }

        /// <summary>
        /// Requests to cancel the waiting SQL job.
        /// </summary>
        /// <remarks>
        /// The request doesn't guarantee anything.
        /// </remarks>
        public void Cancel() {
            CheckDisposed();

            // Take some desperate measures and disregard the result.
            _result = null;
        }

        /// <summary>
        /// Creates an empty parameter.
        /// </summary>
        /// <returns>An IDbDataParameter object.</returns>
        public IDbDataParameter CreateParameter() {
            CheckDisposed();

            return new SQLiteServerParameter();
        }

        /// <summary>
        /// Executes a command on the server and returns the number of rows affected.
        /// </summary>
        /// <returns>Number of rows affected on the server when the command is executed.</returns>
        public int ExecuteNonQuery() {
            Execute(ExecutionType.ExecuteOnly);

            // Reads the counts of the result that Execute just stored.
            return RecordsAffected;
        }

        /// <summary>
        /// Executes a command on the server to create an SQLiteServerDataReader to iterate through the data.
        /// </summary>
        /// <returns>An SQLiteServerDataReader to store the results of the executed command.</returns>
        public IDataReader ExecuteReader() {
            return ExecuteReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Executes a command on the server to create an SQLiteServerDataReader to iterate through the data.
        /// </summary>
        /// <param name="behavior">Output setting of the SQLiteServerDataReader that is created.</param>
        /// <returns>An SQLiteServerDataReader to store the results of the executed command.</returns>
        public IDataReader ExecuteReader(CommandBehavior behavior) {
            // Behavior flags are checked in a fixed priority. SchemaOnly wins over SingleRow, and
            // SingleRow wins over SingleResult. A behavior carrying SchemaOnly | SingleRow
            // therefore runs as SchemaOnly.
            if (behavior.HasFlag(CommandBehavior.SchemaOnly)) {
                Execute(ExecutionType.SchemaOnly);
            }
            else if (behavior.HasFlag(CommandBehavior.SingleRow)) {
                Execute(ExecutionType.FirstRow);
            }
            else if (behavior.HasFlag(CommandBehavior.SingleResult)) {
                Execute(ExecutionType.FirstResultSet);
            }
            else {
                Execute(ExecutionType.FullData);
            }

            // The reader gets this command and reads the result that Execute has just stored.
            return new SQLiteServerDataReader(this, behavior);
        }

        /// <summary>
        /// Executes a command on the server to returns the first column of the first row of the data returned.
        /// </summary>
        /// <returns>The first column of the first row of the results of the executed command on the server.</returns>
        public object ExecuteScalar() {
            // FirstValue asks the server for only the first value, so the reader sees at most one
            // row.
            Execute(ExecutionType.FirstValue);

            using (var reader = new SQLiteServerDataReader(this, CommandBehavior.Default)) {
                // FieldCount is checked before Read, so a result with no columns returns null
                // without reading.
                if ((reader.FieldCount > 0) && reader.Read()) {
                    return reader[0];
                }
            }

            // Null means no columns or no rows. A database NULL in the first cell comes back
            // through reader[0] instead.
            return null;
        }

        /// <summary>
        /// Prepares all the data for the execution of the SQL job, and also caches all the expressions and output format that needs to be done.
        /// </summary>
        public void Prepare() {
            // Performs no work apart from the disposed check.
            CheckDisposed();
        }

        /// <summary>
        /// The number of rows that were inserted, updated, or deleted when the job last executed.
        /// </summary>
        /// <remarks>
        /// -1 will be returned for SELECT job.
        /// </remarks>
        public int RecordsAffected {
            get {
                CheckDisposed();

                if (_result == null) {
                    throw new InvalidOperationException("Failed to get the number of affected records. The command hasn't been executed yet.");
                }

                var value = -1;
                // The server sends one row count per statement in the command text. The
                // affected-record total is built from all of them.
                var rowCounts = _result.ResultBlock.GetInt32List("command/meta/rows");

                foreach (var rowCount in rowCounts) {
                    if (rowCount != -1) {
                        // Rows entries of -1 are skipped. The first real count lifts the total
                        // from -1 to 0, and each later count adds to it. So [-1, 3, 2] gives 5,
                        // [-1] gives -1, an empty list gives -1, and [0] gives 0.
                        value = Math.Max(value, 0);
                        value += rowCount;
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// The number of milliseconds that the server spent executing the command. -1 if the command hasn't been executed yet.
        /// </summary>
        public int ServerExecutionTime {
            get {
                CheckDisposed();

                if (_result == null) {
                    return -1;
                }

                // Milliseconds measured by the server.
                return _result.ExecutionTime;
            }
        }

        /// <summary>
        /// The number of milliseconds that passes from the time the command was sent to the server until the result is available. -1 if the command hasn't been executed yet.
        /// </summary>
        public int ClientExecutionTime {
            get {
                CheckDisposed();

                if (_result == null) {
                    return -1;
                }

                // Milliseconds from sending to receiving the result, measured on the client.
                return _result.TotalTime;
            }
        }

        /// <summary>
        /// Releases the command.
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }
    }
}
