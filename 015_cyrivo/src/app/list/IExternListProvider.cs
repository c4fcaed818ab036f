using System.Data;
using cyrivo.fso;

namespace cyrivo.app.list {

  /// <summary>
  /// Verbindung und Adapter zu einer Listendatei.
  /// </summary>
  public interface IExternListProvider {
    File DataBaseFile { get; }
    IDbConnection Connection { get; }
    IDataAdapter DataAdapterSelect { get; }
    IDataAdapter DataAdapterInsert( string[] columns );
    long LastInsertRowId { get; }
  }
}
