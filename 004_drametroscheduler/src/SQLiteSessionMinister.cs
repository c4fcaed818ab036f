using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace drametro.scheduler
{
	/// <summary>
	/// Session minister of the online calendar on the SQLite file of SQLiteConnection. The session
	/// is opened on first use and again when DBName names another file; opening brings the schema
	/// up to date (Database.CreateOrUpdateSchema).
	/// </summary>
	public sealed class SQLiteSessionMinister : SessionMinister
	{
		private static readonly SQLiteSessionMinister _Minister = new SQLiteSessionMinister();

		private Session _Session;
		private System.Data.SQLite.SQLiteConnection _DbConnection;
		private string _DBPath;

		private SQLiteSessionMinister()
		{ }

		/// <summary>
		/// Registers the minister; calling it again does nothing.
		/// </summary>
		public static void Initialize()
		{
			Register(_Minister);
		}

		public override Session CurrentSession
		{
			get
			{
				if (String.IsNullOrEmpty(SQLiteConnection.DBName))
				{
					throw new InvalidOperationException("There is no calendar database name set yet.");
				}
				if ((_Session == null) || (_DBPath != SQLiteConnection.DBPath))
				{
					pOpenSession(SQLiteConnection.DBPath);
				}
				return _Session;
			}
		}

		private void pOpenSession(string dbPath)
		{
			_DbConnection?.Dispose();
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbPath)));

			_DbConnection = pOpenConnection(dbPath);
			_Session = new Session(_DbConnection);
			_DBPath = dbPath;

			// Runs on the new session, which CurrentSession returns from here on.
			Database.CreateOrUpdateSchema();
		}

		/// <summary>
		/// Opens the file with the password when one is set and the native SQLite can encrypt; a native
		/// SQLite without encryption (no sqlite3_key, as the system library of Linux distributions) opens
		/// it without.
		/// </summary>
		private static System.Data.SQLite.SQLiteConnection pOpenConnection(string dbPath)
		{
			var builder = new SQLiteConnectionStringBuilder { DataSource = dbPath };
			if (!String.IsNullOrEmpty(SQLiteConnection.DBPassword))
			{
				builder.Password = SQLiteConnection.DBPassword;
				var connection = new System.Data.SQLite.SQLiteConnection(builder.ConnectionString);
				try
				{
					connection.Open();
					return connection;
				}
				catch (EntryPointNotFoundException)
				{
					connection.Dispose();
					Trace.TraceWarning("The native SQLite library can't encrypt; the calendar database {0} is opened without password.", dbPath);
					builder.Remove("Password");
				}
			}
			var dbConnection = new System.Data.SQLite.SQLiteConnection(builder.ConnectionString);
			dbConnection.Open();
			return dbConnection;
		}
	}
}
