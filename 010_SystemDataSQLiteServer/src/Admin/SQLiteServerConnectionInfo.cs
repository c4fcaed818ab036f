using System.Net;

namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// Current connection information data struct.
    /// </summary>
    public struct SQLiteServerConnectionInfo
    {
        /// <summary>
        /// IP address of the client.
        /// </summary>
        public IPAddress clientIp;

        /// <summary>
        /// Network port used by the client.
        /// </summary>
        public int clientPort;

        /// <summary>
        /// Database identifier of connection.
        /// </summary>
        public string databaseId;
    }
}
