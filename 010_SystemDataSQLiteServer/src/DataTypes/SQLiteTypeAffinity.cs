namespace System.Data.SQLiteServer.DataTypes
{
    /// <summary>
    /// Preferred data type of database columns.
    /// </summary>
    internal enum SQLiteTypeAffinity
    {
        /// <summary>
        /// -1 lets None sit before Blob, which holds the value 0.
        /// </summary>
        None = -1,
        Blob = 0,
        Text = 1,
        Numeric = 2,
        Integer = 3,
        Real = 4
    }
}
