using System;

namespace cyrivo.app.list {

  /// <summary>
  /// NotLoaded until the first Load, then Filled, or Brocken when the file could not be read.
  /// </summary>
  public enum ExternDataTableState {
    NotLoaded,
    Filled,
    Brocken,
    /// <summary>
    /// Name, under which 012 (KAT-, SVT-, FACH-Liste) reads Filled.
    /// </summary>
    Available = Filled
  }

  /// <summary>
  /// Eine externe Liste (Tabelle Daten einer SQLite-Datei, Spalte 0 = ID).
  /// </summary>
  public interface IExternDataTable {
    string[] Columns { get; }
    Array Rows { get; }
    int Count { get; }
    ExternDataTableState State { get; }
    string ValueMember { get; }
    object DataSource { get; }
    object Insert( params object[] values );
    object SelectID( params object[] values );
    object SelectDataRow( params object[] values );
    object SelectDataRows( params object[] values );
  }
}
