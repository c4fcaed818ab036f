namespace System.Data.SQLiteServer.DataTypes
{
    /// <summary>
    /// Contains actual typed SQLite data.
    /// </summary>
    internal enum SQLiteType
    {
        /// <summary>
        /// Numbered from 1, so the default value 0 does not match any member.
        /// </summary>
        Integer = 1,
        Float = 2,
        String = 3,
        Blob = 4,
        Null = 5
    }
}
