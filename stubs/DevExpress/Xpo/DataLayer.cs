// Part of the stand-in for DevExpress XPO (not served by any registry): the data layer, an SQLite connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public enum OptimisticLockingReadBehavior { Default, Ignore, ReloadObject, Mixed, ThrowException, MergeCollisions }

    public interface IDataLayer : IDisposable
    {
        IDbConnection Connection { get; }
    }

    public static class XpoDefault
    {
        public static IDataLayer DataLayer { get; set; }
        public static bool IsObjectModifiedOnNonPersistentPropertyChange { get; set; } = true;
        public static bool TrackPropertiesModifications { get; set; }
        public static OptimisticLockingReadBehavior OptimisticLockingReadBehavior { get; set; }

        /// <summary>
        /// Opens the database of the connection string. SQLite and Access connection strings (also a
        /// plain Jet/ACE one or a .mdb/.accdb path) open an SQLite file at the given path.
        /// </summary>
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object provider, path;
            builder.TryGetValue(DataStoreConnectionString.ProviderKey, out provider);
            builder.TryGetValue("Data Source", out path);
            string ext = Path.GetExtension(Convert.ToString(path) ?? "").ToLowerInvariant();
            bool access = Convert.ToString(provider) == "MSAccess" || ext == ".mdb" || ext == ".accdb";
            if (!(access || Convert.ToString(provider) == "SQLite") || path == null)
                throw new NotSupportedException("The stand-in data layer opens SQLite files only (SQLite or MSAccess connection strings), not: " + connectionString);

            string file = Convert.ToString(path);
            if (Path.DirectorySeparatorChar == '/') file = file.Replace('\\', '/');
            bool create = autoCreateOption == AutoCreateOption.DatabaseAndSchema;
            SQLiteConnection connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = file, FailIfMissing = !create }.ConnectionString);
            try { connection.Open(); }
            catch (Exception e)
            {
                connection.Dispose();
                throw new UnableToOpenDatabaseException(connectionString, e);
            }
            return new SimpleDataLayer(connection, autoCreateOption);
        }
    }

    /// <summary>
    /// One SQLite connection: creates tables and columns for the classes as they are first used
    /// (unless the schema must already exist), runs commands with parameters, and keeps at most one
    /// transaction, which every write joins while it is open.
    /// </summary>
    public class SimpleDataLayer : IDataLayer
    {
        readonly SQLiteConnection _Connection;
        readonly HashSet<string> _Checked = new HashSet<string>();
        SQLiteTransaction _Transaction;
        object _TransactionOwner;

        internal SimpleDataLayer(SQLiteConnection connection, AutoCreateOption autoCreateOption)
        {
            _Connection = connection;
            AutoCreateOption = autoCreateOption;
        }

        public IDbConnection Connection { get { return _Connection; } }
        internal AutoCreateOption AutoCreateOption { get; }

        public void Dispose()
        {
            _Transaction?.Dispose();
            _Transaction = null;
            _Connection.Dispose();
        }

        #region commands
        SQLiteCommand pCommand(string sql, IList<object> values)
        {
            SQLiteCommand command = new SQLiteCommand(sql, _Connection, _Transaction);
            for (int i = 0; values != null && i < values.Count; i++)
                command.Parameters.AddWithValue("@p" + i, ToDb(values[i]));
            return command;
        }

        internal int Execute(string sql, params object[] values)
        {
            using (SQLiteCommand command = pCommand(sql, values)) return command.ExecuteNonQuery();
        }

        internal long LastInsertId { get { return _Connection.LastInsertRowId; } }

        /// <summary>The rows, each a column-name-to-value map (DBNull as null).</summary>
        internal List<Dictionary<string, object>> Select(string sql, IList<object> values)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (SQLiteCommand command = pCommand(sql, values))
            using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = pRead(reader, i);
                    rows.Add(row);
                }
            return rows;
        }

        /// <summary>
        /// Raw SQL of the callers, written for Access: "SELECT TOP n" becomes LIMIT n, and whole numbers of
        /// expressions and INTEGER columns come back as Int32 when they fit, as Access gives them.
        /// </summary>
        internal SelectedData Query(string sql)
        {
            List<SelectStatementResultRow> rows = new List<SelectStatementResultRow>();
            using (SQLiteCommand command = pCommand(pTopToLimit(sql), null))
            using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++) values[i] = pNarrow(reader, i);
                    rows.Add(new SelectStatementResultRow(values));
                }
            return new SelectedData(new SelectStatementResult(rows));
        }

        static object pRead(SQLiteDataReader reader, int i)
        {
            object value = reader.GetValue(i);
            return value is DBNull ? null : value;
        }

        static object pNarrow(SQLiteDataReader reader, int i)
        {
            object value = pRead(reader, i);
            string declared = reader.GetDataTypeName(i) ?? "";
            if (value is long l && l >= int.MinValue && l <= int.MaxValue && (declared == "" || declared.Equals("INTEGER", StringComparison.OrdinalIgnoreCase)))
                return (int)l;
            return value;
        }

        static string pTopToLimit(string sql)
        {
            // DevExpress passes the query text to the database unchanged. Here only a leading
            // SELECT [DISTINCT] TOP n is rewritten, and all other Access syntax goes to SQLite as
            // written. For example, "SELECT TOP 5 Name FROM T;" becomes "SELECT Name FROM T LIMIT
            // 5", while a TOP inside a subquery stays as it is.
            Match m = Regex.Match(sql, @"^\s*SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;
            return "SELECT " + m.Groups[1].Value + sql.Substring(m.Length).TrimEnd().TrimEnd(';') + " LIMIT " + m.Groups[2].Value;
        }

        /// <summary>Values as stored: Guid as text, DateTime as sortable text, bool and enums as numbers, objects by key.</summary>
        internal static object ToDb(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case XPBaseObject obj: return ToDb(obj.IsNewObject ? null : obj.KeyValue);
                case Enum e: return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                case Guid g: return g.ToString();
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                case bool b: return b ? 1L : 0L;
                case char c: return c.ToString();
                case TimeSpan t: return t.TotalSeconds;
                default: return value;
            }
        }

        /// <summary>A stored value as a value of the member type (references: as the key type).</summary>
        internal static object FromDb(object raw, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (raw == null || raw is DBNull) return t.IsValueType && t == type ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(raw)) return raw;
            CultureInfo ic = CultureInfo.InvariantCulture;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(raw, ic));
            if (t == typeof(Guid)) return raw is byte[] bytes ? new Guid(bytes) : new Guid(Convert.ToString(raw, ic));
            if (t == typeof(DateTime)) return DateTime.Parse(Convert.ToString(raw, ic), ic);
            if (t == typeof(bool)) return raw is string s ? bool.Parse(s) : Convert.ToInt64(raw, ic) != 0;
            if (t == typeof(char)) return Convert.ToString(raw, ic)[0];
            if (t == typeof(TimeSpan)) return TimeSpan.FromSeconds(Convert.ToDouble(raw, ic));
            if (t == typeof(string)) return Convert.ToString(raw, ic);
            if (t == typeof(object)) return raw;
            return Convert.ChangeType(raw, t, ic);
        }
        #endregion

        #region transactions
        /// <summary>Runs the writes in the open transaction, or in one of their own.</summary>
        internal void InTransaction(Action action)
        {
            if (_Transaction != null)
            {
                action();
                return;
            }
            using (_Transaction = _Connection.BeginTransaction())
            {
                try
                {
                    action();
                    _Transaction.Commit();
                }
                catch
                {
                    _Checked.Clear();   // tables made in the transaction are gone with it
                    throw;
                }
                finally { _Transaction = null; }
            }
        }

        /// <summary>Opens a transaction that stays open until its owner commits or rolls back.</summary>
        internal void BeginExplicit(object owner)
        {
            if (_Transaction != null) return;
            _Transaction = _Connection.BeginTransaction();
            _TransactionOwner = owner;
        }

        internal void EndExplicit(object owner, bool commit)
        {
            if (_Transaction == null || _TransactionOwner != owner) return;
            if (commit) _Transaction.Commit();
            else
            {
                _Transaction.Rollback();
                _Checked.Clear();   // tables made in the transaction are gone with it
            }
            _Transaction.Dispose();
            _Transaction = null;
            _TransactionOwner = null;
        }
        #endregion

        #region schema
        /// <summary>Creates the class's table and adds its missing columns; false when already done.</summary>
        internal bool EnsureTable(XPClassInfo classInfo)
        {
            if (classInfo.TableName == null) throw new InvalidOperationException("The '" + classInfo.FullName + "' class is not persistent.");
            // With None or SchemaAlreadyExists, a class's table is neither checked nor created, so
            // a missing table or column only shows up when a command uses it. In DevExpress, None
            // makes a schema that needs changes throw SchemaCorrectionNeededException.
            if (!_Checked.Add(classInfo.FullName) || !pMayCreate) return false;
            List<XPMemberInfo> members = classInfo.PersistentProperties.ToList();
            XPMemberInfo key = classInfo.KeyProperty;
            if (key == null) throw new InvalidOperationException("The '" + classInfo.FullName + "' class has no key.");
            string keyColumn = key.IsAutoGenerate ? "[" + key.MappingField + "] INTEGER PRIMARY KEY AUTOINCREMENT"
                : "[" + key.MappingField + "] " + pSqlType(key) + " PRIMARY KEY";
            pEnsure(classInfo.TableName, keyColumn, members.Where(m => m != key).Select(m => "[" + m.MappingField + "] " + pSqlType(m)));
            return true;
        }

        /// <summary>The table of a many-to-many association: one column per end, named after the end's list.</summary>
        internal void EnsureLinkTable(string table, string column1, string column2)
        {
            if (!_Checked.Add("link:" + table) || !pMayCreate) return;
            pEnsure(table, "[OID] INTEGER PRIMARY KEY AUTOINCREMENT", new[] { "[" + column1 + "] INT", "[" + column2 + "] INT" });
        }

        bool pMayCreate { get { return AutoCreateOption == AutoCreateOption.DatabaseAndSchema || AutoCreateOption == AutoCreateOption.SchemaOnly; } }

        void pEnsure(string table, string keyColumn, IEnumerable<string> columns)
        {
            HashSet<string> existing = new HashSet<string>(Select("PRAGMA table_info([" + table + "])", null).Select(r => (string)r["name"]), StringComparer.OrdinalIgnoreCase);
            // Only the table and its columns are made here, never an index. DevExpress also
            // creates the indexes marked by Indexed and Indices when it builds the schema.
            if (existing.Count == 0)
                Execute("CREATE TABLE [" + table + "] (" + string.Join(", ", new[] { keyColumn }.Concat(columns)) + ")");
            else
                foreach (string column in columns.Where(c => !existing.Contains(c.Substring(1, c.IndexOf(']') - 1))))
                    Execute("ALTER TABLE [" + table + "] ADD COLUMN " + column);
        }

        static string pSqlType(XPMemberInfo member)
        {
            Type t = member.ReferenceType?.KeyProperty?.MemberType ?? member.MemberType;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string))
                return member.MappingFieldSize <= 0 || member.MappingFieldSize > 4000 ? "TEXT" : "NVARCHAR(" + member.MappingFieldSize + ")";
            if (t.IsEnum || t == typeof(int)) return "INT";
            if (t == typeof(long)) return "BIGINT";
            if (t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort)) return "SMALLINT";
            if (t == typeof(bool)) return "BIT";
            if (t == typeof(double) || t == typeof(float) || t == typeof(TimeSpan)) return "DOUBLE";
            if (t == typeof(decimal)) return "NUMERIC";
            if (t == typeof(DateTime)) return "DATETIME";
            if (t == typeof(Guid)) return "UNIQUEIDENTIFIER";
            if (t == typeof(byte[])) return "BLOB";
            return "TEXT";
        }
        #endregion
    }
}
