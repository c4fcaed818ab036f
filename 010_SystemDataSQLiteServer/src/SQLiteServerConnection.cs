using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLiteServer.IO.DataBlocks;
using System.Data.SQLiteServer.IO.Tcp;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace System.Data.SQLiteServer {
    /// <summary>
    /// Provides functionality for creating transactions and executing commands on a SQLite server or file.
    /// </summary>
    public class SQLiteServerConnection : IDbConnection {
        #region Constant Fields
        
        /// <summary>
        /// All three timeouts are in milliseconds.
        /// </summary>
        internal const int DEFAULT_CONNECTION_TIMEOUT = 2500;
        internal const int DEFAULT_COMMAND_TIMEOUT = 5000;
        internal const int DEFAULT_BUSY_TIMEOUT = 4500;

        #endregion

        #region Connection parameter names

        public const string PARAM_SERVER = "Server";
        public const string PARAM_PORT = "Port";
        public const string PARAM_DATA_SOURCE = "Data Source";
        public const string PARAM_DEFAULT_TIMEOUT = "Default Timeout";
        public const string PARAM_BUSY_TIMEOUT = "BusyTimeout";
        public const string PARAM_USE_UTF_16_ENCODING = "UseUTF16Encoding";
        public const string PARAM_CACHE_SIZE = "Cache Size";
        public const string PARAM_SYNCHRONOUS = "Synchronous";
        public const string PARAM_PAGE_SIZE = "Page Size";
        public const string PARAM_PASSWORD = "Password";
        public const string PARAM_HEX_PASSWORD = "HexPassword";
        public const string PARAM_MAX_PAGE_COUNT = "Max Page Count";
        public const string PARAM_LEGACY_FORMAT = "Legacy Format";
        public const string PARAM_JOURNAL_MODE = "Journal Mode";
        public const string PARAM_READ_ONLY = "Read Only";
        public const string PARAM_DEFAULT_ISOLATION_LEVEL = "Default IsolationLevel";
        public const string PARAM_FOREIGN_KEYS = "Foreign Keys";
        public const string PARAM_RECURSIVE_TRIGGERS = "Recursive Triggers";

        #endregion

        #region Private Fields

        static readonly Regex PragmaValuePattern = new Regex(@"^[\w\-+.'""]*$");

        bool _isDisposed;
        int _connectionTimeout = DEFAULT_CONNECTION_TIMEOUT;
        string _connectionString;
        TcpApiConnection _apiConnection;
        SQLiteServerTransaction _transaction;
        long _lastInsertRowId = 0;
        SortedList<string, object> _connectionParams = new SortedList<string, object>();

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Initializes an SQLiteServerConnection object.
        /// </summary>
        public SQLiteServerConnection() {
            ConnectionString = string.Empty;
        }

        /// <summary>
        /// Initializes an SQLiteServerConnection object with the connection string provided.
        /// </summary>
        /// <param name="connectionString">The connection string to be used for making the connection.</param>
        public SQLiteServerConnection(string connectionString) {
            ConnectionString = connectionString;
        }

        ~SQLiteServerConnection() {
            Dispose(false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Configures the pragmas from the configuration.
        /// </summary>
        void SetPragmas() {
            // busy_timeout is sent on every open. A missing or non-integer parameter falls back to
            // 4500 ms.
            SetPragma(
                "busy_timeout",
                GetIntParameter(
                    PARAM_BUSY_TIMEOUT,
                    DEFAULT_BUSY_TIMEOUT));
            
            if (_connectionParams.ContainsKey(PARAM_USE_UTF_16_ENCODING)) {
                var value = _connectionParams[PARAM_USE_UTF_16_ENCODING]
                                .ToString()
                                .Trim()
                                .ToLower();

                if (value == "1" ||
                    value == "yes" ||
                    value == "true" ||
                    value == "on") {
                    SetPragma("encoding", "\"UTF-16\"");
                } else if (
                    value == "0" ||
                    value == "no" ||
                    value == "false" ||
                    value == "off") {
                    SetPragma("encoding", "\"UTF-8\"");
                }
            }

            SetPragmaByParameter("cache_size", PARAM_CACHE_SIZE);
            SetPragmaByParameter("synchronous", PARAM_SYNCHRONOUS);
            SetPragmaByParameter("page_size", PARAM_PAGE_SIZE);
            SetPragmaByParameter("max_page_count", PARAM_MAX_PAGE_COUNT);
            SetPragmaByParameter("legacy_file_format", PARAM_LEGACY_FORMAT);
            SetPragmaByParameter("journal_mode", PARAM_JOURNAL_MODE);
            SetPragmaByParameter("query_only", PARAM_READ_ONLY);
            SetPragmaByParameter("foreign_keys", PARAM_FOREIGN_KEYS);
            SetPragmaByParameter("recursive_triggers", PARAM_RECURSIVE_TRIGGERS);
        }

        /// <summary>
        /// A missing parameter leaves the server's setting unchanged.
        /// </summary>
        void SetPragmaByParameter(string pragma, string parameter) {
            if (_connectionParams.ContainsKey(parameter)) {
                SetPragma(pragma, _connectionParams[parameter]);
            }
        }

        void SetPragma(string pragma, object value) {
            // Any value type is accepted and turned into text. 4500 becomes "4500".
            var text = value.ToString();

            if (!PragmaValuePattern.IsMatch(text)) {
                throw new ArgumentException(string.Format("Failed to set pragma \"{0}\". The value is invalid.", pragma));
            }

            // The value is written into the statement unparameterised, which is why the pattern
            // check above must come first. Runs as a normal command, so the connection must
            // already be open and connected.
            ExecuteNonQuery(string.Format("PRAGMA {0} = {1};", pragma, text));
        }

        /// <summary>
        /// Parses a connection string into a list of connection parameters.
        /// </summary>
        void ParseConnectionString() {
            // Rebuilds the parameter list from the connection string on every open.
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = _connectionString;
            // Keys compare case-insensitively, so "server" finds the "Server" parameter.
            _connectionParams = new SortedList<string, object>(StringComparer.OrdinalIgnoreCase);

            foreach (var key in builder.Keys) {
                // Keys whose value is null are left out, so ContainsKey reports them as missing.
                if (builder[(string)key] != null) {
                    _connectionParams.Add(key.ToString(), builder[key.ToString()]);
                }
            }
        }

        string GetStringParameter(string parameter, string defaultValue) {
            if (_connectionParams.ContainsKey(parameter)) {
                // Returns the raw text, with no trimming.
                return _connectionParams[parameter].ToString();
            }

            return defaultValue;
        }

        int GetIntParameter(string parameter, int defaultValue) {
            if (_connectionParams.ContainsKey(parameter)) {
                int value = 0;

                // An unparsable value falls back to the default. A Port of "abc" yields 33901.
                if (int.TryParse(_connectionParams[parameter].ToString(), out value)) {
                    return value;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Throws an ObjectDisposedException if the connection has been disposed.
        /// </summary>
        void CheckDisposed() {
            if (_isDisposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// Throws an InvalidOperatonException if the connection is closed.
        /// </summary>
        void CheckConnected() {
            if (State != ConnectionState.Open) {
                throw new InvalidOperationException("Failed to verify connection status. The connection isn't open.");
            }
        }

        /// <summary>
        /// Throws an InvalidOperatonException if there is already an open database transaction on the connection.
        /// </summary>
        void CheckNoActiveTransaction() {
            if (_transaction != null) {
                throw new InvalidOperationException("Failed to verify transaction status. A transaction is already open.");
            }
        }

        /// <summary>
        /// Creates a list of command parameters out of objects or object collections, unwrapping any parameter object.
        /// </summary>
        /// <param name="commandParameters">Objects or object collections to wrap in a parameter.</param>
        /// <returns>A list of objects that could indicate parameters.</returns>
        static List<object> CreateParameterList(params object[] commandParameters) {
            var parameters = new List<object>();

            foreach (var parameter in commandParameters) {
                // If it is a collection, but not a string or a byte array (a blob), add all elements as parameters. Strings are specially treated, as they're commonly used.
                if (parameter is System.Collections.IEnumerable && !(parameter is string) && !(parameter is byte[])) {
                    foreach (var element in (System.Collections.IEnumerable)parameter) {
                        var elementType = element == null ? null : element.GetType();

                        // Unwrap key-value pairs.
                        if (elementType != null && elementType.IsGenericType && (elementType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))) {
                            parameters.Add(elementType.GetProperty("Value").GetValue(element));
                        }
                        else {
                            parameters.Add(element);
                        }
                    }
                }
                else {
                    // Other values, including null, become one parameter each.
                    parameters.Add(parameter);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Creates an array of parameter objects to bind to a command out of objects and object collections.
        /// </summary>
        /// <param name="commandParameters">Objects or object collections to parameterize.</param>
        /// <returns>An array of parameter objects.</returns>
        static SQLiteServerParameter[] CreateParameterArray(params object[] commandParameters) {
            return CreateParameterList(commandParameters)
                .Select(
                    parameter => {
                        return new SQLiteServerParameter(parameter);
                    })
                .ToArray();
        }

        /// <summary>
        /// Closes the client connection.
        /// </summary>
        /// <param name="disposing">Indicates whether to dispose all managed objects.</param>
        void Dispose(bool disposing) {
            // The finalizer path skips Close and only marks the object disposed.
            if (_isDisposed) {
                return;
            }

            if (disposing) {
                Close();
            }

            _isDisposed = true;
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Gets the TcpApiConnection object used for communication with the server.
        /// </summary>
        internal TcpApiConnection ApiConnection {
            get {
                CheckDisposed();
                CheckConnected();

                return _apiConnection;
            }
        }

        /// <summary>
        /// Clears the transaction only once it reports itself closed. A still-open transaction
        /// stays attached.
        /// </summary>
        internal void TransactionClosed() {
            CheckDisposed();
            CheckConnected();

            if ((_transaction != null) && !_transaction.IsOpen) {
                _transaction = null;
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the string used to open a connection to the SQLite server.
        /// </summary>
        public string ConnectionString {
            get {
                CheckDisposed();

                return _connectionString;
            }

            set {
                CheckDisposed();

                if (value == null) {
                    throw new ArgumentNullException("Failed to set connection string. The connection string is null.");
                }

                // The connection string can only be changed while the connection is closed.
                if (State == ConnectionState.Open) {
                    throw new InvalidOperationException("Failed to set connection string. A connection is already open.");
                }

                _connectionString = value;
            }
        }

        /// <summary>
        /// Gets the SQLite server to which to connect.
        /// </summary>
        public string Server {
            get {
                CheckDisposed();

                return GetStringParameter(PARAM_SERVER, string.Empty);
            }
        }

        /// <summary>
        /// Gets the port on the SQLite server in which to connect.
        /// </summary>
        public int Port {
            get {
                CheckDisposed();

                // 33901 is used when Port is absent or not an integer.
                return GetIntParameter(PARAM_PORT, Admin.SQLiteServerAdmin.DEFAULT_TCP_PORT);
            }
        }

        /// <summary>
        /// Gets the database ID used by the server with which to connect.
        /// </summary>
        public string DataSource {
            get {
                CheckDisposed();

                return GetStringParameter(PARAM_DATA_SOURCE, string.Empty);
            }
        }

        /// <summary>
        /// Gets the default IsolationLevel for transactions.
        /// </summary>
        public IsolationLevel DefaultIsolationLevel {
            get {
                CheckDisposed();

                // A missing parameter gives Serializable. A present but unparsable value throws
                // instead of falling back. Enum.TryParse also accepts numeric text such as
                // "1048576".
                var value = IsolationLevel.Serializable;

                if (_connectionParams.ContainsKey(PARAM_DEFAULT_ISOLATION_LEVEL) &&
                    !Enum.TryParse<IsolationLevel>(
                        GetStringParameter(
                            PARAM_DEFAULT_ISOLATION_LEVEL,
                            string.Empty),
                        out value)) {
                    throw new NotSupportedException(
                        string.Format(
                            "Failed to get default isolation level. Connection parameter \"{0}\" has an invalid value.",
                            PARAM_DEFAULT_ISOLATION_LEVEL));
                }

                return value;
            }
        }

        /// <summary>
        /// Gets or sets the time in seconds to wait for the connection to be open.
        /// </summary>
        public int ConnectionTimeout {
            get {
                CheckDisposed();

                // Integer division. The default 2500 ms reads as 2 seconds.
                return _connectionTimeout / 1000;
            }

            set {
                CheckDisposed();

                // Seconds are stored as milliseconds, so 3 becomes 3000.
                _connectionTimeout = value * 1000;
            }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds to wait for the connection to be open.
        /// </summary>
        public int ConnectionTimeoutMilliseconds {
            get {
                CheckDisposed();

                return _connectionTimeout;
            }

            set {
                CheckDisposed();

                _connectionTimeout = value;
            }
        }

        /// <summary>
        /// Gets the timeout in milliseconds when executing commands.
        /// </summary>
        public int CommandTimeoutMilliseconds {
            get {
                CheckDisposed();

                // Milliseconds, read from the connection string on every access.
                return GetIntParameter(PARAM_DEFAULT_TIMEOUT, DEFAULT_COMMAND_TIMEOUT);
            }
        }

        /// <summary>
        /// Gets the name of the database associated with the connection.
        /// </summary>
        public string Database {
            get {
                CheckDisposed();

                // For example "main@localhost:33901" when Port is absent.
                return string.Format("{0}@{1}:{2}", DataSource, Server, Port);
            }
        }

        /// <summary>
        /// Gets the status of the connection.
        /// </summary>
        public ConnectionState State {
            get {
                CheckDisposed();

                // State is derived from the API connection each time. No separate state is stored.
                if ((_apiConnection != null) && _apiConnection.IsConnected) {
                    return ConnectionState.Open;
                }

                return ConnectionState.Closed;
            }
        }

        /// <summary>
        /// The software version of the client library.
        /// </summary>
        public static string ClientVersion {
            get {
                var version = Assembly.GetExecutingAssembly().GetName().Version;

                return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            }
        }

        /// <summary>
        /// The software version of the running server.
        /// </summary>
        public string ServerVersion {
            get {
                CheckDisposed();
                CheckConnected();

                return _apiConnection.ServerVersion;
            }
        }

        /// <summary>
        /// Indicates whether the database connection is encrypted or not.
        /// </summary>
        public bool IsEncrypted {
            get {
                CheckDisposed();
                CheckConnected();

                return _apiConnection.IsEncrypted;
            }
        }

        /// <summary>
        /// Opens a database connection with the settings specified by the ConnectionString property.
        /// </summary>
        public void Open() {
            CheckDisposed();

            if (State == ConnectionState.Open) {
                throw new InvalidOperationException("Failed to open connection. A connection is already open.");
            }

            // Releases any leftover API connection that is no longer connected before a new one is
            // made.
            Close();

            try {
                ParseConnectionString();
                _apiConnection = new TcpApiConnection();
                // The same millisecond timeout is used for the socket connect and for the
                // "connect" call below.
                _apiConnection.Open(Server, Port, ConnectionTimeoutMilliseconds);

                try {
                    var connectCall = new TcpApiCall("connect", ConnectionTimeoutMilliseconds);
                    var connectContainer = connectCall.ArgumentsBlock;
                    connectContainer.ChildBlocks.Add(new StringDataBlock("databaseId", DataSource));
                    // Both password forms are always sent. An absent one goes as an empty string.
                    connectContainer.ChildBlocks.Add(new StringDataBlock("password", GetStringParameter(PARAM_PASSWORD, string.Empty)));
                    connectContainer.ChildBlocks.Add(new StringDataBlock("hexPassword", GetStringParameter(PARAM_HEX_PASSWORD, string.Empty)));
                    _apiConnection.Execute(connectCall);
                } catch {
                    _apiConnection.Close();
                    throw;
                }

                SetPragmas();
            } catch {
                // Any failure during open leaves the connection closed with _apiConnection null.
                Close();

                throw;
            }
        }

        /// <summary>
        /// Closes the database connection with the settings specified by the ConnectionString property.
        /// </summary>
        public void Close() {
            CheckDisposed();

            if (_apiConnection != null) {
                if (_apiConnection.IsConnected) {
                    try {
                        // A failed disconnect call is ignored, so the socket is still closed and
                        // the field cleared.
                        _apiConnection.Execute(new TcpApiCall("disconnect", ConnectionTimeoutMilliseconds));
                    } catch {
                        // Disconnect failed, but we want the connection to be closed anyway.
                    }
                }

                _apiConnection.Close();
                // Clearing the field makes State report Closed.
                _apiConnection = null;
            }

            _transaction = null;
        }

        /// <summary>
        /// Sends a heartbeat to the server.
        /// </summary>
        public void Heartbeat() {
            CheckDisposed();
            CheckConnected();
            _apiConnection.Execute(new TcpApiCall("heartbeat", CommandTimeoutMilliseconds));
        }

        /// <summary>
        /// Creates and begins an SQLiteServerTransaction object.
        /// </summary>
        /// <returns>An object representing the database transaction.</returns>
        public IDbTransaction BeginTransaction() {
            return BeginTransaction(DefaultIsolationLevel);
        }

        /// <summary>
        /// Creates and begins a database transaction of a specific IsolationLevel.
        /// </summary>
        /// <param name="isolationLevel">The IsolationLevel used when starting the transaction.</param>
        /// <returns>An object representing the database transaction.</returns>
        public IDbTransaction BeginTransaction(IsolationLevel isolationLevel) {
            CheckDisposed();
            CheckConnected();
            // Only one transaction may exist per connection at a time.
            CheckNoActiveTransaction();

            // Unspecified is replaced by DefaultIsolationLevel, which may throw on an invalid
            // parameter.
            if (isolationLevel == IsolationLevel.Unspecified) {
                isolationLevel = DefaultIsolationLevel;
            }

            // The connection holds on to the transaction until TransactionClosed or Close releases it.
            _transaction = new SQLiteServerTransaction(this, isolationLevel);

            return _transaction;
        }

        /// <summary>
        /// The current SQLiteServerTransaction on a connection.
        /// </summary>
        public IDbTransaction Transaction {
            get {
                CheckDisposed();
                CheckConnected();

                return _transaction;
            }
        }

        /// <summary>
        /// Retrieves the rowid of the last row inserted from the last INSERT statement executed. Returns 0 if no statement has been executed.
        /// </summary>
        public long LastInsertRowId {
            get {
                CheckDisposed();
                CheckConnected();

                return _lastInsertRowId;
            }

            // Only commands set this, after an execution. It requires an open connection.
            internal set {
                CheckDisposed();
                CheckConnected();

                _lastInsertRowId = value;
            }
        }

        /// <summary>
        /// Changes the default database to connect to upon a connection.
        /// </summary>
        /// <param name="databaseId">The database ID to connect to.</param>
        public void ChangeDatabase(string databaseId) {
            CheckDisposed();

            // Reopens only when the connection was open on entry.
            var reopen = State == ConnectionState.Open;
            Close();

            if (_connectionParams.ContainsKey(PARAM_DATA_SOURCE)) {
                _connectionParams[PARAM_DATA_SOURCE] = databaseId;
            } else {
                _connectionParams.Add(PARAM_DATA_SOURCE, databaseId);
            }

            // Open re-reads the connection string, so the new database goes there too.
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = _connectionString;
            builder[PARAM_DATA_SOURCE] = databaseId;
            _connectionString = builder.ConnectionString;

            if (reopen) {
                Open();
            }
        }

        /// <summary>
        /// Closes the connection to the database.
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }
        #endregion

        #region Query Members
        /// <summary>
        /// Creates an SQLiteServerCommand to execute through the SQLiteServerConnection.
        /// </summary>
        /// <returns>A command object that has been associated with the SQLiteServerConnection object.</returns>
        public IDbCommand CreateCommand() {
            return CreateCommand(string.Empty);
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job to execute through the SQLiteServerConnection.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <returns>A command object that has been associated with the SQLiteServerConnection object.</returns>
        public IDbCommand CreateCommand(string commandText) {
            // The empty array is typed as SQLiteServerParameter[] so the call binds to the typed
            // overload rather than the object[] one.
            return CreateCommand(commandText, new SQLiteServerParameter[] { });
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>A command object that has been associated with the SQLiteServerConnection object.</returns>
        public IDbCommand CreateCommand(string commandText, params object[] commandParameters) {
            return CreateCommand(commandText, CreateParameterArray(commandParameters));
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>A command object that has been associated with the SQLiteServerConnection object.</returns>
        public IDbCommand CreateCommand(string commandText, params SQLiteServerParameter[] commandParameters) {
            CheckDisposed();
            // A command can only be created on an open connection.
            CheckConnected();

            // The command takes its timeout from this connection's "Default Timeout" parameter.
            var command = new SQLiteServerCommand(commandText, this);
            Array.ForEach(commandParameters, parameter => command.Parameters.Add(parameter));

            return command;
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job to execute through the SQLiteServerConnection and executes the query.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <returns>The number of rows affected by the query.</returns>
        public int ExecuteNonQuery(string commandText) {
            // Typed empty array selects the SQLiteServerParameter[] overload.
            return ExecuteNonQuery(commandText, new SQLiteServerParameter[] { });
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and executes the query.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>The number of rows affected by the query.</returns>
        public int ExecuteNonQuery(string commandText, params object[] commandParameters) {
            return ExecuteNonQuery(commandText, CreateParameterArray(commandParameters));
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and executes the query.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>The number of rows affected by the query.</returns>
        public int ExecuteNonQuery(string commandText, params SQLiteServerParameter[] commandParameters) {
            // The command is disposed as soon as the row count has been read.
            using (var command = CreateCommand(commandText, commandParameters)) {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText) {
            // Typed empty array selects the SQLiteServerParameter[] overload.
            return ExecuteReader(commandText, CommandBehavior.Default, new SQLiteServerParameter[] { });
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText, params object[] commandParameters) {
            return ExecuteReader(commandText, CommandBehavior.Default, CreateParameterArray(commandParameters));
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText, params SQLiteServerParameter[] commandParameters) {
            return ExecuteReader(commandText, CommandBehavior.Default, commandParameters);
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="behavior">The mode used to configure the SQLiteServerDataReader.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText, CommandBehavior behavior) {
            return ExecuteReader(commandText, behavior, new SQLiteServerParameter[] { });
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="behavior">The mode used to configure the SQLiteServerDataReader.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText, CommandBehavior behavior, params object[] commandParameters) {
            return ExecuteReader(commandText, behavior, CreateParameterArray(commandParameters));
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and creates an SQLiteServerDataReader to iterate through the result.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="behavior">The mode used to configure the SQLiteServerDataReader.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>An SQLiteServerDataReader to iterate through the data returned by the query.</returns>
        public SQLiteServerDataReader ExecuteReader(string commandText, CommandBehavior behavior, params SQLiteServerParameter[] commandParameters) {
            using (var command = CreateCommand(commandText, commandParameters)) {
                return (SQLiteServerDataReader)command.ExecuteReader(behavior);
            }
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job to execute through the SQLiteServerConnection and returns the first column of the first row of the data returned.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <returns>The first column of the first row of data returned by the query.</returns>
        public object ExecuteScalar(string commandText) {
            // Typed empty array selects the SQLiteServerParameter[] overload.
            return ExecuteScalar(commandText, new SQLiteServerParameter[] { });
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and returns the first column of the first row of the data returned.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>The first column of the first row of data returned by the query.</returns>
        public object ExecuteScalar(string commandText, params object[] commandParameters) {
            return ExecuteScalar(commandText, CreateParameterArray(commandParameters));
        }

        /// <summary>
        /// Creates an SQLiteServerCommand with the SQL job and parameters to execute through the SQLiteServerConnection and returns the first column of the first row of the data returned.
        /// </summary>
        /// <param name="commandText">The SQL job to execute against the server.</param>
        /// <param name="commandParameters">The parameters required for the SQL job.</param>
        /// <returns>The first column of the first row of data returned by the query.</returns>
        public object ExecuteScalar(string commandText, params SQLiteServerParameter[] commandParameters) {
            using (var command = CreateCommand(commandText, commandParameters)) {
                return command.ExecuteScalar();
            }
        }
        #endregion
    }
}
