/*
 * Holds one process-wide database connection, created lazily on first access and reused by every
 * caller of DbConnection. ConnectAndOpenDataBase stores the file path and password that the
 * connection string is built from, then opens the connection. CloseConnection disposes it and
 * clears the field, so the next access builds a new one from the stored values. ReConnect repairs
 * a broken or closed connection. The provider comes from configuration, with OleDb as the
 * fallback.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace drametro.scheduler.desktop
{
    public static class AccessConnection
    {
        /// <summary>
        /// Every read goes through the lazy creation, so reading this property creates the
        /// connection if none exists yet.
        /// </summary>
        public static IDbConnection DbConnection => pGetDBConnection();

        /// <summary>
        /// Reading this also creates the connection when none exists; a newly created connection is
        /// still closed, so this then returns false.
        /// </summary>
        public static bool IsConnectedAndOpen => DbConnection?.State == ConnectionState.Open;

        private static readonly object _LockObject = new();
        private static object _DBConnection = null;

        public static string MdbPath { get; private set; } = "";

        public static string JetDbPassword { get; private set; } = "";

        /// <summary>
        /// These values take effect only when a connection object is created, so once one exists
        /// new values apply only after CloseConnection has cleared it.
        /// </summary>
        public static void ConnectAndOpenDataBase(string mdbPath, string jetDbPassword)
        {
            MdbPath = mdbPath;
            JetDbPassword = jetDbPassword;
            pConnectAndOpenDataBase();
        }

        private static void pConnectAndOpenDataBase()
        {
            // Opening an already open connection would throw, so an open one is left as it is.
            if (IsConnectedAndOpen)
            {
                return;
            }
            (pGetDBConnection() ?? 
                throw new System.InvalidOperationException("Not connected")).Open();
        }

        private static IDbConnection pGetDBConnection()
        {
            // Double-checked locking: the unlocked check skips the lock once a connection exists,
            // and the second check under the lock stops two threads that both passed the first
            // check from each creating a connection.
            if (_DBConnection == null) // 1st check
            {
                lock (_LockObject)
                {
                    if (System.Threading.Volatile.Read(ref _DBConnection) == null) // 2nd check
                    {
                        System.Threading.Volatile.Write(ref _DBConnection, pCreateConnection(pGetConnectionString()));
                    }
                }
            }
            return (IDbConnection)_DBConnection;
        }

        /// <summary>
        /// The setting "AccessProvider" (appSettings) names the ADO.NET provider, registered under
        /// system.data/DbProviderFactories; without it the connection is OleDb with Jet.
        /// </summary>
        private static IDbConnection pCreateConnection(string connectionString)
        {
            var providerName = ConfigurationManager.AppSettings["AccessProvider"];
            if (string.IsNullOrEmpty(providerName))
            {
                return new OleDbConnection(connectionString);
            }
            var connection = DbProviderFactories.GetFactory(providerName).CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        private static string pGetConnectionString()
        {
            // The string uses the Jet OLE DB keywords even when another provider is configured.
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MdbPath + ";Jet OLEDB:Database Password=" + JetDbPassword;
        }

        public static void ReConnect()
        {
            if (_DBConnection != null)
            {
                var connection = (IDbConnection)_DBConnection;
                // A broken connection first gets a close and reopen on the same object.
                if (connection.State == ConnectionState.Broken)
                {
                    connection.Close();
                    connection.Open();
                }
                // If it is still not open, for example after the caller closed it, it is discarded
                // and a new one is built from the current MdbPath and JetDbPassword.
                if (connection.State != ConnectionState.Open)
                {
                    CloseConnection();
                    pConnectAndOpenDataBase();
                }
            }
            else
            {
                pConnectAndOpenDataBase();
            }
        }

        public static void CloseConnection()
        {
            if (_DBConnection != null)
            {
                var connection = (IDbConnection)_DBConnection;
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                // Clearing the field makes the next access to DbConnection create a fresh
                // connection.
                _DBConnection = null;
            }
        }
    }
}
