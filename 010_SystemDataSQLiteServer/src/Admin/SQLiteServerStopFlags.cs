namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// Specifies how server behaves while trying to exit (shutdown).
    /// These values could be combined using the bitwise “or” operator.
    /// </summary>
    public enum SQLiteServerStopFlags
    {
        /// <summary>
        /// This value means the server will try to stop itself.
        /// On success the server will stop immediately.
        /// But it won't stop while there is anything still running.
        /// </summary>
        StopIfUnused = 0,

        /// <summary>
        /// This value means clients will be disconnected immediately.
        /// </summary>
        CloseOpenConnections = 1,

        /// <summary>
        /// This value means scheduled and running backups will be canceled.
        /// </summary>
        CancelRunningBackups = 2,

        /// <summary>
        /// This value combines all other stop flags. Every SQLiteServer
        /// instance will be shut down immediately without further checks
        /// for active tasks. For example a currently open client connection
        /// is closed, although it could be executing an import, export
        /// or a data backup task at the moment.
        /// </summary>
        ForcedStop = CloseOpenConnections | CancelRunningBackups
    }
}
