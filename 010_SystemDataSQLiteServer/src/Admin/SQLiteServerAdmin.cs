using System.Collections.Generic;
using System.Data.SQLiteServer.IO.DataBlocks;
using System.Data.SQLiteServer.IO.Tcp;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// Provides methods for administrating a SQLiteServer instance.
    /// </summary>
    public class SQLiteServerAdmin : IDisposable
    {
        /// <summary>
        /// Used both as the process name to look for, which Process.GetProcessesByName expects
        /// without an extension, and as the file name to launch inside the given folder.
        /// </summary>
        private const string SERVER_EXECUTABLE_NAME = "sqliteserver";

        /// <summary>
        /// The UDP port used for network scans by default.
        /// </summary>
        public const int DEFAULT_UDP_PORT = 33900;

        /// <summary>
        /// The TCP port used for connections by default.
        /// </summary>
        public const int DEFAULT_TCP_PORT = 33901;

        /// <summary>
        /// Connection timeout in milliseconds.
        /// </summary>
        private int _connectionTimeout = SQLiteServerConnection.DEFAULT_CONNECTION_TIMEOUT;

        /// <summary>
        /// Command execution timeout in milliseconds.
        /// </summary>
        private int _commandTimeout = SQLiteServerConnection.DEFAULT_COMMAND_TIMEOUT;

        /// <summary>
        /// Indicates if the instance has been disposed.
        /// </summary>
        private bool _isDisposed = false;

        /// <summary>
        /// TCP connection to SQLiteServer instance.
        /// </summary>
        private TcpApiConnection _apiConnection = null;

        #region Helper methods

        /// <summary>
        /// Checks if the object has been disposed.
        /// </summary>
        private void CheckDisposed()
        {
            // Every public member calls this first, so a disposed instance throws instead of
            // touching a dropped connection.
            if (_isDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// Checks connection to SQLiteServer instance.
        /// </summary>
        private void CheckConnected()
        {
            // Reads IsConnected, which also checks disposal, so callers get
            // ObjectDisposedException before this message on a disposed instance.
            if (!IsConnected)
            {
                throw new InvalidOperationException(
                    "Failed to verify administration connection status. The administration connection isn't open."
                );
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls, or a finalizer running after Dispose, return here and do
            // nothing.
            if (_isDisposed) { return; }

            // Only on an explicit Dispose is the connection closed; the finalizer path leaves the
            // managed connection object alone, because it may already have been finalized.
            if (disposing)
            {
                Disconnect();
            }

            // Set last, because Disconnect calls CheckDisposed and would throw if the flag were
            // already set.
            _isDisposed = true;
        }

        /// <summary>
        /// Finalizes the instance.
        /// </summary>
        ~SQLiteServerAdmin()
        {
            Dispose(false);
        }

        #endregion

        #region Administrative methods

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // No GC.SuppressFinalize here, so the finalizer still runs later, where the disposed
            // flag makes it a no-op.
            Dispose(true);
        }

        /// <summary>
        /// Gets or sets the connection timeout in milliseconds.
        /// </summary>
        public int ConnectionTimeoutMilliseconds
        {
            get
            {
                CheckDisposed();
                return _connectionTimeout;
            }

            set
            {
                CheckDisposed();
                // Not range-checked; the value is only read at the next Connect, so changing it
                // does not affect an open connection.
                _connectionTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the command execution timeout in milliseconds.
        /// </summary>
        public int CommandTimeoutMilliseconds
        {
            get
            {
                CheckDisposed();
                return _commandTimeout;
            }

            set
            {
                CheckDisposed();
                // Not range-checked; each API call takes the value when it is built, so a change
                // applies to later calls only.
                _commandTimeout = value;
            }
        }

        /// <summary>
        /// Indicates connection validity status.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                CheckDisposed();
                // A connection object can exist but report closed (for example after the server
                // dropped it), so both checks are needed.
                return _apiConnection != null && _apiConnection.IsConnected;
            }
        }

        /// <summary>
        /// Opens a connection to a SQLiteServer instance.
        /// </summary>
        /// <param name="server">IP address or fully qualified network host name of the server to connect to.</param>
        /// <param name="port">Optional TCP port number the server is listening to. TCP networking must be enabled.</param>
        public void Connect(string server, int port = DEFAULT_TCP_PORT)
        {
            CheckDisposed();

            // A live connection is never silently replaced; the caller must disconnect first.
            if (IsConnected)
            {
                throw new InvalidOperationException(
                    "Failed to open administration connection. A connection is already open."
                );
            }

            // Clears a leftover connection object that exists but is no longer connected, so a
            // stale one is closed before the new one is created.
            Disconnect();

            try
            {
                // Assigned before Open so that the catch below can close and drop a half-opened
                // connection.
                _apiConnection = new TcpApiConnection();
                _apiConnection.Open(server, port, _connectionTimeout);
            }
            catch
            {
                // On any failure the field is reset to null, leaving IsConnected false, and the
                // original exception is rethrown unchanged.
                Disconnect();
                throw;
            }
        }

        /// <summary>
        /// Closes the connection to SQLiteServer instance.
        /// </summary>
        public void Disconnect()
        {
            CheckDisposed();

            if (_apiConnection != null)
            {
                _apiConnection.Close();
                _apiConnection = null;
            }
        }

        /// <summary>
        /// Starts the SQLiteServer executable if it isn't already running.
        /// </summary>
        /// <param name="exeFolderPath">Full path to the folder containing the executable.</param>
        public static void StartServer(string exeFolderPath)
        {
            // Matched by process name only, so any running process with this name counts, even one
            // started from another folder; the path is then ignored.
            if (Process.GetProcessesByName(SERVER_EXECUTABLE_NAME).Length > 0)
            {
                return; // process already running
            }

            // An empty path is left empty, so the executable is looked up relative to the current
            // process without a working directory prefix.
            if (exeFolderPath.Length > 0 && !exeFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // Example: "C:\srv" becomes "C:\srv\", giving file name "C:\srv\sqliteserver".
                exeFolderPath += Path.DirectorySeparatorChar;
            }

            // start process in background
            Process process = Process.Start(new ProcessStartInfo
            {
                FileName = exeFolderPath + SERVER_EXECUTABLE_NAME,
                WorkingDirectory = exeFolderPath,
                UseShellExecute = false,
                CreateNoWindow = true,
                ErrorDialog = false
            });

            // A process that exits within 100 ms is treated as a failed start; one that fails
            // later is not detected here.
            if (process.WaitForExit(100))
            {
                throw new Exception(
                    "Failed to start the server. Is everything correctly configured?"
                );
            }
        }

        /// <summary>
        /// Stops the SQLiteServer process. The connection will be closed.
        /// </summary>
        /// <param name="stopFlags">Determines how server behaves if there are database connections.</param>
        public void StopServer(SQLiteServerStopFlags stopFlags = SQLiteServerStopFlags.ForcedStop)
        {
            // Both checks run before building the call, because the stop request travels over the
            // admin connection.
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("stopServer", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            // Flags are sent as two separate 0/1 integers. ForcedStop sends 1 and 1; StopIfUnused
            // sends 0 and 0.
            block.ChildBlocks.Add(new Int32DataBlock(
                "closeOpenConnections",
                (stopFlags & SQLiteServerStopFlags.CloseOpenConnections) == 0 ?
                    0 : 1
            ));

            block.ChildBlocks.Add(new Int32DataBlock(
                "cancelRunningBackups",
                (stopFlags & SQLiteServerStopFlags.CancelRunningBackups) == 0 ?
                    0 : 1
            ));

            // If the call throws, Disconnect below is skipped and the connection stays as it was.
            _apiConnection.Execute(apiCall);

            // Closed afterwards because the stopped server will not answer on this connection any
            // more.
            Disconnect();
        }

        /// <summary>
        /// Scans the local network for running SQLiteServer instances.
        /// Network interfaces must be up and have local IP addresses assigned.
        /// </summary>
        /// <param name="timeout">Scan timeout in milliseconds.</param>
        /// <param name="port">UDP port used for scanning.</param>
        /// <returns>A list of SQLiteServerInfo objects describing found servers.</returns>
        public static List<SQLiteServerInfo> FindServers(int timeout = 2500, int port = DEFAULT_UDP_PORT)
        {
            // get all possible broadcast addresses for up network interfaces
            List<IPAddress> broadcastAddresses = new List<IPAddress>();

            // Only interfaces reported as up contribute addresses; with none up the list is empty
            // and no request is sent, so the result is an empty list after the timeout.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Mono reports the loopback interface as Unknown rather than Up.
                if (networkInterface.OperationalStatus == OperationalStatus.Up ||
                    networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    foreach (UnicastIPAddressInformation addressInformation in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        // Only IPv4 is handled, because broadcast addresses do not exist in IPv6.
                        if (addressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            // this is an IPv4 address
                            byte[] bytes = addressInformation.Address.GetAddressBytes();
                            // The mask has the same four bytes as the address, so the loop bounds
                            // only guard against a length mismatch.
                            byte[] mask = addressInformation.IPv4Mask.GetAddressBytes();

                            // calculate broadcast address
                            for (int i = 0; i < bytes.Length && i < mask.Length; i++)
                            {
                                bytes[i] |= (byte)~mask[i];
                            }

                            IPAddress broadcastAddress = new IPAddress(bytes);

                            // Several addresses on the same subnet give the same broadcast
                            // address, which is sent to once only.
                            if (!broadcastAddresses.Contains(broadcastAddress))
                            {
                                broadcastAddresses.Add(broadcastAddress);
                            }
                        }
                    }
                }
            }

            // create server broadcast request
            ContainerDataBlock requestBlock = new ContainerDataBlock("serverBroadcastRequest");
            // An empty container; the block name alone identifies the request.
            byte[] requestBytes = requestBlock.Encode();

            List<SQLiteServerInfo> servers = new List<SQLiteServerInfo>();

            // broadcast request
            using (UdpClient client = new UdpClient())
            {
                client.EnableBroadcast = true;

                // A single client sends to every broadcast address and then receives all replies
                // on the same local port.
                foreach (IPAddress broadcastAddress in broadcastAddresses)
                {
                    client.Send(
                        requestBytes,
                        requestBytes.Length,
                        new IPEndPoint(broadcastAddress, port)
                    );
                }

                // The timeout bounds the whole receive phase, not each single receive.
                using (CancellationTokenSource cancelSource = new CancellationTokenSource(timeout))
                {
                    CancellationToken cancelToken = cancelSource.Token;

                    // NOTE: This task will start a receiving operation until timeout occurs.
                    Task<List<SQLiteServerInfo>> task = Task.Run(() =>
                    {
                        List<SQLiteServerInfo> localServers = new List<SQLiteServerInfo>();

                        // Collects replies until the timeout; a server answering on several
                        // interfaces appears once per reply.
                        while (!cancelToken.IsCancellationRequested)
                        {
                            try
                            {
                                // Each loop starts a new receive. A receive that is still pending
                                // when the wait is cancelled stays outstanding until the client is
                                // closed below.
                                Task<UdpReceiveResult> receiveTask = client.ReceiveAsync();

                                // Throws OperationCanceledException on timeout; the catch swallows
                                // it and the loop condition then ends the loop.
                                receiveTask.Wait(cancelToken);

                                // Replies that fail to decode, or lack the response block, throw
                                // and are skipped by the catch instead of ending the scan.
                                DataBlock responseBlock = DataBlock.Decode(receiveTask.Result.Buffer).GetBlock(
                                    "serverBroadcastResponse"
                                );

                                // Missing fields fall back to an empty string or port -1 rather
                                // than failing.
                                SQLiteServerInfo serverInfo = new SQLiteServerInfo
                                {
                                    name = responseBlock.GetString("name", string.Empty),
                                    networkInterface = responseBlock.GetString("iface", string.Empty),
                                    address = responseBlock.GetString("address", string.Empty),
                                    port = responseBlock.GetInt32("port", -1)
                                };

                                localServers.Add(serverInfo);
                            }
                            catch
                            {
                                // NOTE: Synchronous code doesn't stop on cancellation.
                            }
                        }

                        // Passing the token to Task.Run only prevents the start if the timeout has
                        // already elapsed; once running, the loop checks the token itself.
                        return localServers;
                    }, cancelToken);

                    // wait for completion
                    task.Wait();
                    // If the task never started because the token had already fired, Wait throws
                    // instead of returning an empty list.
                    servers = task.Result;
                }

                // Also ends any receive still pending from the last loop iteration.
                client.Close();
            }

            return servers;
        }

        /// <summary>
        /// Creates a database cluster.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="clusterPath">Path to folder where databases will be stored.</param>
        public void CreateCluster(string clusterId, string clusterPath)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("createCluster", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            // Identifiers are passed through as given; the documented character and length rules
            // are not checked on this side.
            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));
            block.ChildBlocks.Add(new StringDataBlock("clusterPath", clusterPath));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Gets path to specified cluster folder.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="resolvedPath">By default the raw path that was specified when the cluster was created is returned.
        ///     Providing true for this parameter will additionally resolve paths relative to the server executable.
        /// </param>
        /// <returns>The specified path as string or an empty string if not found.</returns>
        public string GetClusterPath(string clusterId, bool resolvedPath = false)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("getClusterPath", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));
            // Booleans are sent as Int32 0 or 1, because the data block types have no boolean
            // type.
            block.ChildBlocks.Add(new Int32DataBlock("resolvedPath", resolvedPath ? 1 : 0));

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            // The empty-string fallback means "not found" and a reply without the field look the
            // same.
            return result.ResultBlock.GetString("clusterPath", string.Empty);
        }

        /// <summary>
        /// Sets path to specified cluster folder.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="clusterPath">Path to folder where databases will be stored.</param>
        /// <param name="forced">Force removing all backup strategies associated with the cluster.
        ///   Otherwise the operation fails if the cluster has associated backup strategies.
        /// </param>
        public void SetClusterPath(string clusterId, string clusterPath, bool forced = false)
        {
            CheckDisposed();
            CheckConnected();

            // Only the non-forced form is sent; forced is rejected locally before anything reaches
            // the server.
            if (forced)
            {
                throw new NotImplementedException(
                    "Forcing SetClusterPath() isn't implemented yet."
                );
            }

            TcpApiCall apiCall = new TcpApiCall("setClusterPath", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));
            block.ChildBlocks.Add(new StringDataBlock("clusterPath", clusterPath));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Creates a new database.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="databaseId">Database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="password">Optional password for database encryption.</param>
        /// <param name="hexPassword">Optional hexadecimal password for database encryption.</param>
        public void CreateDatabase(
            string clusterId,
            string databaseId,
            string password = "",
            string hexPassword = ""
        ){
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("createDatabase", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));
            block.ChildBlocks.Add(new StringDataBlock("databaseId", databaseId));
            // Both password fields are always sent, as empty strings when not given.
            block.ChildBlocks.Add(new StringDataBlock("password", password));
            block.ChildBlocks.Add(new StringDataBlock("hexPassword", hexPassword));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Gets path to specified database file.
        /// </summary>
        /// <param name="databaseId">Database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <returns>The specified path as string or an empty string if not found.</returns>
        public string GetDatabasePath(string databaseId)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("getDatabasePath", _commandTimeout);

            apiCall.ArgumentsBlock.ChildBlocks.Add(
                new StringDataBlock("databaseId", databaseId)
            );

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            return result.ResultBlock.GetString("databasePath", string.Empty);
        }

        /// <summary>
        /// Gets paths to database backup files.
        /// </summary>
        /// <param name="databaseId">Database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <returns>The specified paths as list of strings or an empty list.</returns>
        public List<string> GetDatabaseBackupPaths(string databaseId)
        {
            CheckDisposed();
            CheckConnected();

            // The command name is singular, while the result is read as a list of "backupPath"
            // entries.
            TcpApiCall apiCall = new TcpApiCall("getDatabaseBackupPath", _commandTimeout);

            apiCall.ArgumentsBlock.ChildBlocks.Add(
                new StringDataBlock("databaseId", databaseId)
            );

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            // Returns whatever GetStringList yields for the reply; no empty-list fallback is
            // applied here.
            return result.ResultBlock.GetStringList("backupPath");
        }

        /// <summary>
        /// Renames specified database.
        /// </summary>
        /// <param name="oldDatabaseId">Old database identifier.</param>
        /// <param name="newDatabaseId">New database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="forced">Force renaming database and all backup files or strategies depending on the old identifier.
        ///     Otherwise the operation fails if there are depending items.
        /// </param>
        public void RenameDatabase(string oldDatabaseId, string newDatabaseId, bool forced = false)
        {
            CheckDisposed();
            CheckConnected();

            // Rejected locally, like the other forced variants, before any request is built.
            if (forced)
            {
                throw new NotImplementedException(
                    "Forcing RenameDatabase() isn't implemented yet."
                );
            }

            TcpApiCall apiCall = new TcpApiCall("renameDatabase", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("oldDatabaseId", oldDatabaseId));
            block.ChildBlocks.Add(new StringDataBlock("newDatabaseId", newDatabaseId));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Removes specified database.
        /// </summary>
        /// <param name="databaseId">Database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="forced">Force removing with all corresponding backup files and strategies.
        ///   Otherwise the operation fails if there are depending backup items.
        /// </param>
        public void RemoveDatabase(string databaseId, bool forced = false)
        {
            CheckDisposed();
            CheckConnected();

            // Rejected locally, so only non-forced removal reaches the server.
            if (forced)
            {
                throw new NotImplementedException(
                    "Forcing RemoveDatabase() isn't implemented yet."
                );
            }

            TcpApiCall apiCall = new TcpApiCall("removeDatabase", _commandTimeout);

            apiCall.ArgumentsBlock.ChildBlocks.Add(new StringDataBlock("databaseId", databaseId));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Creates a new backup strategy.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="backupStrategy">A SQLiteServerBackupStrategy instance with backup settings.</param>
        public void CreateBackupStrategy(string clusterId, SQLiteServerBackupStrategy backupStrategy)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("createBackupStrategy", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));

            // The strategy goes in its own nested container, which is attached before WriteTo
            // fills it.
            ContainerDataBlock backupStrategyBlock = new ContainerDataBlock("strategy");
            block.ChildBlocks.Add(backupStrategyBlock);

            backupStrategy.WriteTo(backupStrategyBlock);

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Gets all backup strategies of the specified cluster.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="activeOnly">Only returns strategies that are in use by at least one database.
        ///     Otherwise all strategies will be returned, even if they aren't used by any database.
        /// </param>
        /// <returns>
        /// List of SQLiteServerBackupStrategy objects representing the backup strategies or an empty list.
        /// </returns>
        public List<SQLiteServerBackupStrategy> GetBackupStrategies(string clusterId, bool activeOnly = false)
        {
            CheckDisposed();
            CheckConnected();

            // Singular command name, but the reply may hold several "strategy" blocks, each read
            // into one object.
            TcpApiCall apiCall = new TcpApiCall("getBackupStrategy", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("clusterId", clusterId));
            block.ChildBlocks.Add(new Int32DataBlock("activeOnly", activeOnly ? 1 : 0));

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            List<SQLiteServerBackupStrategy> backupStrategies = new List<SQLiteServerBackupStrategy>();

            foreach (DataBlock backupStrategyBlock in result.ResultBlock.GetBlockList("strategy"))
            {
                backupStrategies.Add(SQLiteServerBackupStrategy.ReadFrom(backupStrategyBlock));
            }

            return backupStrategies;
        }

        /// <summary>
        /// Gets count of all backup strategies of the specified cluster.
        /// </summary>
        /// <param name="clusterId">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _).</param>
        /// <param name="activeOnly">Only counts strategies that are in use by at least one database.
        ///     Otherwise all strategies will be counted, even if they aren't used by any database.
        /// </param>
        /// <returns>Number of backup strategies in the specified cluster.</returns>
        public int GetBackupStrategyCount(string clusterId, bool activeOnly = true)
        {
            CheckDisposed();
            CheckConnected();

            // Its default is activeOnly = true, while GetBackupStrategies defaults to false, so
            // calls that omit the argument can differ.
            return GetBackupStrategies(clusterId, activeOnly).Count;
        }

        /// <summary>
        /// Updates a backup strategy.
        /// </summary>
        /// <param name="backupPath">Path of the backup strategy that will be updated.</param>
        /// <param name="backupStrategy">A SQLiteServerBackupStrategy instance with updated backup settings.</param>
        /// <param name="forced">Apply update to all databases that are currently using this strategy.
        ///     Turning off backups or reducing number of backups may cause unintended data loss.
        ///     Otherwise any attempt to change existing databases will result in an error.
        /// </param>
        public void UpdateBackupStrategy(string backupPath, SQLiteServerBackupStrategy backupStrategy, bool forced = false)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("updateBackupStrategy", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("backupPath", backupPath));


            // Same nesting as in CreateBackupStrategy: the strategy is written into its own child
            // container.
            ContainerDataBlock backupStrategyBlock = new ContainerDataBlock("strategy");
            block.ChildBlocks.Add(backupStrategyBlock);

            backupStrategy.WriteTo(backupStrategyBlock);


            // Added after the strategy block; arguments are looked up by name, so the order
            // carries no meaning.
            block.ChildBlocks.Add(new Int32DataBlock("forced", forced ? 1 : 0));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Removes specified backup strategy.
        /// </summary>
        /// <param name="backupPath">Path of the backup strategy that will be removed.</param>
        /// <param name="forced">Remove strategy from all databases that are currently using it.
        ///     Otherwise any attempt to remove a used strategy will result in an error.
        /// </param>
        public void RemoveBackupStrategy(string backupPath, bool forced = false)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("removeBackupStrategy", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("backupPath", backupPath));
            block.ChildBlocks.Add(new Int32DataBlock("forced", forced ? 1 : 0));

            _apiConnection.Execute(apiCall);
        }

        /// <summary>
        /// Gets information about currently running database backups.
        /// </summary>
        /// <param name="identifier">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _) or
        ///     database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).
        /// </param>
        /// <returns>List of SQLiteServerBackupInfo items or an empty list.</returns>
        public List<SQLiteServerBackupInfo> GetRunningBackupInfo(string identifier = "")
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("getRunningBackupInfo", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            // An empty identifier is sent as is; the server decides what it matches.
            block.ChildBlocks.Add(new StringDataBlock("identifier", identifier));

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            List<SQLiteServerBackupInfo> backups = new List<SQLiteServerBackupInfo>();

            // A struct, so each Add below stores a copy; reusing one variable does not make the
            // list entries share state.
            SQLiteServerBackupInfo backupInfo = new SQLiteServerBackupInfo();

            foreach (DataBlock backup in result.ResultBlock.GetBlockList("backup"))
            {
                backupInfo.databaseFile = backup.GetString("databaseFile", string.Empty);
                backupInfo.backupFile = backup.GetString("backupFile", string.Empty);
                // -1 marks a missing value for elapsed time and progress; progress is otherwise a
                // percentage.
                backupInfo.elapsedTime = backup.GetInt64("elapsedTime", -1);
                backupInfo.progress = backup.GetInt32("progress", -1);
                // A missing flag reads as 0, meaning not a session backup.
                backupInfo.isSessionBackup = (backup.GetInt32("isSessionBackup", 0) != 0);

                backups.Add(backupInfo);
            }

            return backups;
        }

        /// <summary>
        /// Gets count of currently running database backups.
        /// </summary>
        /// <param name="identifier">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _) or
        ///     database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).
        /// </param>
        /// <returns>Number of running backups.</returns>
        public int GetRunningBackupCount(string identifier = "")
        {
            CheckDisposed();
            CheckConnected();

            return GetRunningBackupInfo(identifier).Count;
        }

        /// <summary>
        /// Tries to cancel running database backups.
        /// </summary>
        /// <param name="identifier">Cluster identifier (1-50 characters, a-z, A-Z, 0-9, -, _) or
        ///     database identifier (1-50 characters, a-z, A-Z, 0-9, -, _).
        /// </param>
        /// <param name="suspensionTime">How long should backups remain suspended (in milliseconds).</param>
        /// <returns>Number of canceled backups.</returns>
        public int CancelRunningBackups(string identifier = "", int suspensionTime = 0)
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("cancelRunningBackup", _commandTimeout);

            ContainerDataBlock block = apiCall.ArgumentsBlock;

            block.ChildBlocks.Add(new StringDataBlock("identifier", identifier));
            // 0, the default, is sent unchanged; the server decides what zero suspension means.
            block.ChildBlocks.Add(new Int32DataBlock("suspensionTime", suspensionTime));

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            // A missing field counts as zero cancelled backups.
            return result.ResultBlock.GetInt32(
                "canceledBackups", 0
            );
        }

        /// <summary>
        /// Gets information about currently open connections.
        /// </summary>
        /// <param name="identifier">Databse identifier (1-50 characters, a-z, A-Z, 0-9, -, _) or
        ///     an empty string to get all connections.
        /// </param>
        /// <returns>List of SQLiteServerConnectionInfo items or an empty list.</returns>
        public List<SQLiteServerConnectionInfo> GetConnectionInfo(string identifier = "")
        {
            CheckDisposed();
            CheckConnected();

            TcpApiCall apiCall = new TcpApiCall("getConnectionInfo", _commandTimeout);

            apiCall.ArgumentsBlock.ChildBlocks.Add(new StringDataBlock("identifier", identifier));

            TcpApiCallResult result = _apiConnection.Execute(apiCall);

            List<SQLiteServerConnectionInfo> connections = new List<SQLiteServerConnectionInfo>();

            // A struct reused across iterations; each Add stores a copy of its current values.
            SQLiteServerConnectionInfo connectionInfo = new SQLiteServerConnectionInfo();

            foreach (DataBlock connection in result.ResultBlock.GetBlockList("connection"))
            {
                // The return value is ignored; on a parse failure TryParse sets clientIp to null
                // for that entry.
                IPAddress.TryParse(connection.GetString("clientIp", string.Empty), out connectionInfo.clientIp);

                connectionInfo.clientPort = connection.GetInt32("clientPort", 0);
                connectionInfo.databaseId = connection.GetString("databaseId", string.Empty);

                connections.Add(connectionInfo);
            }

            return connections;
        }

        /// <summary>
        /// Gets count of currently open connections.
        /// </summary>
        /// <param name="identifier">Databse identifier (1-50 characters, a-z, A-Z, 0-9, -, _) or
        ///     an empty string to get all connections.
        /// </param>
        /// <param name="databaseConnectionsOnly">Indicates if administration connections should be excluded.</param>
        /// <returns>Number of connections.</returns>
        public int GetConnectionCount(string identifier = "", bool databaseConnectionsOnly = true)
        {
            CheckDisposed();
            CheckConnected();

            int count = 0;

            foreach (SQLiteServerConnectionInfo connectionInfo in GetConnectionInfo(identifier))
            {
                // Connections with an empty database identifier are taken as administration
                // connections and are skipped unless databaseConnectionsOnly is false.
                if (!databaseConnectionsOnly || connectionInfo.databaseId.Length > 0)
                {
                    count++;
                }
            }

            return count;
        }

        #endregion
    }
}
