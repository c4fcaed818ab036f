namespace System.Data.SQLiteServer.Admin
{
    /// <summary>
    /// Current back up information data struct.
    /// </summary>
    public struct SQLiteServerBackupInfo
    {
        /// <summary>
        /// Path to the source database file.
        /// </summary>
        public string databaseFile;

        /// <summary>
        /// Path to the backup file.
        /// </summary>
        public string backupFile;

        /// <summary>
        /// How long has the database operation been running (in milliseconds).
        /// </summary>
        public long elapsedTime;

        /// <summary>
        /// Current backup progress in percent.
        /// </summary>
        public int progress;

        /// <summary>
        /// Indicates if backup is linked to a client session.
        /// </summary>
        public bool isSessionBackup;
    }
}
