// Part of the stand-in for DevExpress XPO (not served by any registry): query results and provider settings.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }
    public enum SortingDirection { Ascending, Descending }
    public enum FirebirdServerType { Server, Embedded }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; }
    }

    public class SelectStatementResult
    {
        public SelectStatementResult(IEnumerable<SelectStatementResultRow> rows) { Rows = rows.ToArray(); }
        public SelectStatementResultRow[] Rows { get; }
    }

    /// <summary>The result sets of a query (ExecuteQuery gives one).</summary>
    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet { get; }
    }

    /// <summary>
    /// Connection strings in the form the providers take. Only "SQLite" and "MSAccess" can be opened
    /// here: both open an SQLite file at the given path.
    /// </summary>
    public static class AccessConnectionProvider
    {
        public static string GetConnectionString(string database, string userId, string password)
        {
            // This string holds only the XpoProvider key and the pairs that are not null, which
            // GetDataLayer opens as an SQLite file. In DevExpress the Access string names a Jet
            // OLE DB provider for the file.
            return DataStoreConnectionString.Build("MSAccess", "Data Source", database, "User Id", userId, "Password", password);
        }
    }

    public static class SQLiteConnectionProvider
    {
        public static string GetConnectionString(string database, string password)
        {
            return DataStoreConnectionString.Build("SQLite", "Data Source", database, "Password", password);
        }
    }

    public static class MySqlConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password, string database)
        {
            return DataStoreConnectionString.Build("MySql", "Server", server, "User Id", userId, "Password", password, "Database", database);
        }
    }

    public static class MSSqlConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password, string database)
        {
            return DataStoreConnectionString.Build("MSSqlServer", "Data Source", server, "User Id", userId, "Password", password, "Initial Catalog", database);
        }
    }

    public static class FirebirdConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password, string database, FirebirdServerType serverType, string charset)
        {
            return DataStoreConnectionString.Build("Firebird", "DataSource", server, "User", userId, "Password", password, "Database", database,
                "ServerType", ((int)serverType).ToString(), "Charset", charset);
        }
    }

    internal static class DataStoreConnectionString
    {
        internal const string ProviderKey = "XpoProvider";

        internal static string Build(string provider, params string[] pairs)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder[ProviderKey] = provider;
            for (int i = 0; i < pairs.Length; i += 2)
                if (pairs[i + 1] != null) builder[pairs[i]] = pairs[i + 1];
            return builder.ConnectionString;
        }
    }
}

namespace DevExpress.Xpo.DB.Exceptions
{
    /// <summary>The row was changed or deleted by another session since it was read.</summary>
    public class LockingException : Exception
    {
        public LockingException() : base("Cannot persist the object. It was modified or deleted (purged) by another application.") { }
    }

    public class UnableToOpenDatabaseException : Exception
    {
        public UnableToOpenDatabaseException(string connectionString, Exception innerException)
            : base("Unable to open database. Connection string: '" + connectionString + "'; Error: '" + innerException?.Message + "'", innerException) { }
    }
}
