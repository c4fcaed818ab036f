/*
 * Loads SQLite list files into in-memory DataTables and appends new rows back to them.
 * ExternListData.Loader caches one table per file name under the current Folder, and setting
 * Folder discards that cache. Each ExternDataTable is filled once through a
 * SQLiteConnectionProvider, which supplies a select-all adapter for the schema and a column-bound
 * adapter with a generated INSERT command. The connection is opened only around each load or
 * insert and closed afterwards. Lookups run on the cached rows with DataTable.Select, not against
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
using File = cyrivo.fso.File;
using String = cyrivo.helper.String;

namespace cyrivo.app.list {
  /// <summary>
  /// Wraps one SQLite file; the connection is created but not opened here, with a default timeout
  /// of 3 seconds.
  /// </summary>
  internal class SQLiteConnectionProvider : IExternListProvider {
    SQLiteConnection _Connection;
    File _DataBaseFile;

    public SQLiteConnectionProvider( File databasefile) {
      _DataBaseFile = databasefile;
      _Connection = new SQLiteConnection($"Data Source={_DataBaseFile.FullPath}");
      _Connection.DefaultTimeout = 3; 
    }

    public File DataBaseFile => _DataBaseFile;

    public IDbConnection Connection => _Connection;

    public IDataAdapter DataAdapterSelect {
      get { return new SQLiteDataAdapter($"SELECT * FROM Daten", _Connection); }
    }

    /// <summary>
    /// Names every column, quoted, in the SELECT so SQLiteCommandBuilder can derive an INSERT whose
    /// parameters are named after the columns; AddWithKey brings key information into the table on
    /// Fill.
    /// </summary>
    public IDataAdapter DataAdapterInsert( string[] columns) {
      SQLiteDataAdapter sqlDA = new SQLiteDataAdapter($"SELECT \"{string.Join("\", \"", columns)}\" FROM Daten", _Connection);
      SQLiteCommandBuilder sqlCB = new SQLiteCommandBuilder(sqlDA);
      sqlDA.InsertCommand = sqlCB.GetInsertCommand(true);

      sqlDA.SelectCommand.CommandTimeout = 
      sqlDA.InsertCommand.CommandTimeout = 2;
      sqlDA.MissingSchemaAction = MissingSchemaAction.AddWithKey;
      return sqlDA;
    }

    /// <summary>
    /// Gives -1 only when there is no connection object; otherwise the rowid of the last insert
    /// made on this connection.
    /// </summary>
    public long LastInsertRowId => _Connection?.LastInsertRowId ?? -1;
  }
  internal class ExternDataTable : IExternDataTable {
    readonly IExternListProvider _ConnectionProvider;
    IDataAdapter _DataAdapter;
    long _LastInsertRowId;
    /// <summary>
    /// _RepeatCounter counts deadlock retries within one Insert chain; _NewRow holds the row
    /// already added to the table but not yet saved, so a retry reuses it instead of adding it
    /// again.
    /// </summary>
    int _RepeatCounter;
    DataRow _NewRow;

    /// <summary>
    /// Leaves the provider null and the state at its default; Insert on such a table returns null.
    /// </summary>
    internal ExternDataTable() { }
    internal ExternDataTable( IExternListProvider connectionProvider ) { _ConnectionProvider = connectionProvider; }

    internal static IExternDataTable Empty => new ExternDataTable();

    ExternDataTableState _State;

    DataSet _DataSet;

    /// <summary>
    /// Runs only while the state is still the default, so a filled or failed table is never
    /// reloaded. The schema is read first with the select-all adapter, because Columns needs it to
    /// build the insert adapter; the first column is then treated as the row ID.
    /// </summary>
    internal void Load() {
      if (_State != default(ExternDataTableState)) { return; };
      _DataSet = new DataSet();
      try {
        if (_ConnectionProvider.Connection.State != ConnectionState.Open) _ConnectionProvider.Connection.Open();
        _DataAdapter = _ConnectionProvider.DataAdapterSelect;
        _DataAdapter.FillSchema(_DataSet, SchemaType.Source);

        _DataAdapter = _ConnectionProvider.DataAdapterInsert(Columns);
        DataTable.Locale = CultureInfo.InvariantCulture;
        DataTable.Columns[0].AutoIncrement = true;
        // SQLite counts from 1; from 0 the first row of an empty list would get the ID that means "none".
        DataTable.Columns[0].AutoIncrementSeed = 1;
        // Lets Rows.Add take null in the first position, as PostHelper does, so the auto-increment
        // column supplies the number.
        DataTable.Columns[0].AllowDBNull = true;

        _DataAdapter.Fill(_DataSet);
        _State = ExternDataTableState.Filled;
      } catch (System.Data.Common.DbException) {
        _State = ExternDataTableState.Brocken;
        if (_DataSet != null) {
          _DataSet.Dispose();
          _DataSet = null;
        }
        _DataAdapter = null;
        throw;
      } finally {
        if ((_ConnectionProvider != null) && (_ConnectionProvider.Connection.State != ConnectionState.Closed)) {
          _ConnectionProvider.Connection.Close();
        }
      }
    }

    public string[] Columns {
      get {
        string[] _returnValue = new string[DataTable.Columns.Count];
        for (int i = 0; i < DataTable.Columns.Count; i++) {
          _returnValue[i] = DataTable.Columns[i].ColumnName;
        }
        return _returnValue;
      }
    }

    /// <summary>
    /// Adds the row once, writes it with Update, stores the new rowid in values[0] and returns the
    /// DataRow. Returns null without saving when the table has no provider or is not filled. Retry
    /// trace: each deadlock raises the counter, so attempts run with counter 0 to 4; after the
    /// fifth failure the counter is 5 and the next call resets it and returns null.
    /// </summary>
    public object Insert( params object[] values ) {
      if (_RepeatCounter > 4 || _ConnectionProvider == null || _State != ExternDataTableState.Filled) {
        _RepeatCounter = 0;
        _NewRow = null;
        return null;
      }
      if (_NewRow == null) {
        _NewRow = DataTable.Rows.Add(values);
      }

      try {
        if (_ConnectionProvider.Connection.State != ConnectionState.Open) _ConnectionProvider.Connection.Open();
          _DataAdapter.Update(_DataSet);
        values[0] = _LastInsertRowId = _ConnectionProvider.LastInsertRowId;

      } catch (System.Data.Common.DbException e) {
        // Deadlocked.
        if (e.ErrorCode == -2147467259) {
          _RepeatCounter++;
          return Insert(values); // WIEDERHOLEN
        }
        // Any other error: drop the unsaved row and pass the error on.
        DataTable.Rows.Remove(_NewRow);
        _NewRow = null;
        _RepeatCounter = 0;
        throw;
      } finally {
        if (_ConnectionProvider.Connection.State != ConnectionState.Closed) {
          _ConnectionProvider.Connection.Close();
        }
      }
      // Success ends the retry chain, so the next Insert starts counting from zero.
      _RepeatCounter = 0;
      DataRow dr = _NewRow;
      _NewRow = null;
      return dr;
    }

    public object SelectID( params object[] values ) {
      var dr = (DataRow)SelectDataRow(values);
      // Takes the "ID" column of the first matching row, or null when nothing matches.
      return dr == null ? null : dr["ID"];
    }

    public object SelectDataRow( params object[] values ) {
      var rows = (DataRow[])SelectDataRows(values);
      return (rows.Length != 0) ? rows[0] : null;
    }

    /// <summary>
    /// Matches values by position: values[i] is compared as text with column i, and entries that
    /// String.IfNull turns into "" are skipped. Example: values {null, "1010", "X"} over columns A,
    /// B, C gives "[B] = '1010' AND [C] = 'X'". If every entry is skipped the filter is empty and
    /// Select returns all rows.
    /// </summary>
    public object SelectDataRows( params object[] values ) {
      JoinList<string> instring = new JoinList<string>();
      for (int i = 0; i < values.Length; i++) {
        if (String.IfNull(values[i]) != "") {
          instring.Add(string.Format("[{0}] = '{1}'", DataTable.Columns[i].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]"), Convert.ToString(values[i]).Replace("'", "''")));
        }
      }
      return DataTable.Select(instring.Join(" AND "));
    }

    public int Count => DataTable.Rows.Count;

    public ExternDataTableState State => _State;

    public string ValueMember => DataTable.Columns[0].ColumnName;

    /// <summary>
    /// Throws NullReferenceException when the table was never filled or failed to load, because
    /// _DataSet is then null.
    /// </summary>
    internal DataTable DataTable => _DataSet.Tables[0];

    public object DataSource => DataTable;

    public Array Rows {
      get {
        // even hidden rows are here
        Array _returnValue = Array.CreateInstance(typeof(DataRow), DataTable.Rows.Count);
        DataTable.Rows.CopyTo(_returnValue, 0);
        return _returnValue;
      }
    }
  }
  public sealed class ExternListData {
    Folder _Folder;

    #region Singleton
    class Nested {
      internal static readonly ExternListData _Instance = new ExternListData();
    }

    private ExternListData() { }

    public static ExternListData Loader => Nested._Instance;
    #endregion

    #region Public properties

    /// <summary>
    /// Must be set before the indexer is used, since it creates the cache dictionary; changing it
    /// drops every loaded table.
    /// </summary>
    public Folder Folder {
      get { return _Folder; }
      set {
        _Folder = value;
        _ExternDataTable = new Dictionary<string, IExternDataTable>();
      }
    }

    Dictionary<string, IExternDataTable> _ExternDataTable;

    /// <summary>
    /// Returns the cached table or loads it. IO and database errors are wrapped in
    /// ExternListDataException with the file name under "DB"; a failed load is not cached, so the
    /// next access tries again with a new table.
    /// </summary>
    public IExternDataTable this[ string dataBase] {
      get {
        IExternDataTable exdt = null;
        try {
          _ExternDataTable.TryGetValue(dataBase, out exdt);
          if (exdt == null) {
            exdt = pLoadExternDataTableSQLite(dataBase);
          }
          return exdt;
        } catch (IOException e) {
          ExternListDataException exle = new ExternListDataException(e);
          exle.AdditionalInformation.Add("DB", dataBase);
          throw exle;
        } catch (System.Data.Common.DbException e) {
          ExternListDataException exle = new ExternListDataException("Fehler beim Laden der Liste: " + String.IfNull(dataBase), e);
          exle.AdditionalInformation.Add("DB", dataBase);
          throw exle;
        }
      }
    }

    /// <summary>
    /// A missing file throws FileNotFoundException, which the indexer catches as IOException; the
    /// table is cached only after Load succeeds.
    /// </summary>
    ExternDataTable pLoadExternDataTableSQLite(string dataBase ) {
      File file = Folder.File(dataBase);
      if (!file.Exists) { throw new FileNotFoundException("Die Listendatei existiert nicht.", dataBase); }
      ExternDataTable exdt = new ExternDataTable(new SQLiteConnectionProvider(file));
      exdt.Load();
      _ExternDataTable.Add(dataBase, exdt);
      return exdt;
    }
    #endregion Public Properties
  }
}
