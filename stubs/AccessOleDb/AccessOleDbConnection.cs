// Stand-in for a Jet OLE DB connection to an MS Access database (not available here): takes the OLE DB
// connection string and opens the SQLite file at its "Data Source" with the Jet functions the SQL uses.
// Parameters (positional "?"), readers and transactions are System.Data.SQLite's; GUIDs are
// stored as text, columns declared INT/SMALLINT/BIT/DATETIME/GUID read back as Jet gives them.
// A database with a password keeps it in the table jet_database_password (no encryption: the SQLite here has none);
// opening it with another password fails as Jet does, one without a password opens with any.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace AccessOleDb
{
    public sealed class AccessOleDbConnection : DbConnection
    {
        readonly SQLiteConnection _Connection = new SQLiteConnection();
        string _ConnectionString = "";
        string _File = "";
        string _Password = "";

        public override string ConnectionString
        {
            get { return _ConnectionString; }
            set
            {
                _ConnectionString = value ?? "";
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = _ConnectionString };
                builder.TryGetValue("Data Source", out object source);
                _File = Convert.ToString(source) ?? "";
                builder.TryGetValue("Jet OLEDB:Database Password", out object password);
                _Password = Convert.ToString(password) ?? "";
                if (Path.DirectorySeparatorChar == '/') _File = _File.Replace('\\', '/');
                _Connection.ConnectionString = new SQLiteConnectionStringBuilder { DataSource = _File, FailIfMissing = true, BinaryGUID = false }.ConnectionString;
            }
        }

        public override string Database => Path.GetFileNameWithoutExtension(_File);

        public override string DataSource => _File;

        public override string ServerVersion => _Connection.ServerVersion;

        public override ConnectionState State => _Connection.State;

        public override void Open()
        {
            // Jet's answer to a missing database file
            if (!File.Exists(_File)) throw new FileNotFoundException("Could not find file '" + _File + "'.", _File);
            _Connection.Open();
            if (pStoredPassword() is string stored && stored != _Password)
            {
                _Connection.Close();
                throw new UnauthorizedAccessException("Not a valid password.");
            }
            JetFunctions.BindTo(_Connection);
        }

        object pStoredPassword()
        {
            using (SQLiteCommand command = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'jet_database_password'", _Connection))
                if (command.ExecuteScalar() == null) return null;
            using (SQLiteCommand command = new SQLiteCommand("SELECT password FROM jet_database_password", _Connection))
                return command.ExecuteScalar();
        }

        public override void Close()
        {
            _Connection.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("An Access database is one file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return _Connection.BeginTransaction();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new AccessOleDbCommand(this, _Connection.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Connection.Dispose();
            base.Dispose(disposing);
        }
    }
}
