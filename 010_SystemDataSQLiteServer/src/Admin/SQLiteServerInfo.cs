namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// SQLiteServer instance information data struct.
    /// </summary>
    public struct SQLiteServerInfo
    {
        /// <summary>
        /// "user@host" identifier.
        /// </summary>
        public string name;

        /// <summary>
        /// Broadcasting network interface.
        /// </summary>
        public string networkInterface;

        /// <summary>
        /// Broadcasting network interface IP address.
        /// </summary>
        public string address;

        /// <summary>
        /// Broadcasting TCP network port.
        /// </summary>
        public int port;
    }
}
