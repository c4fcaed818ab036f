using System.Windows.Forms;

namespace cyrivo.app.list {

  /// <summary>
  /// Die Liste hinter einem Listen-Editor: Value ist der gebundene Wert, EditValue der angezeigte.
  /// </summary>
  public interface IExternList : IBindableComponent {
    object Value { get; set; }
    object EditValue { get; set; }
    void ReLoad();
    void Dispose( bool disposing );
  }

  /// <summary>
  /// Ein Editor, der eine externe Liste aus DataSourceFile zeigt.
  /// </summary>
  public interface IExternListEdit {
    IExternList ExternList { get; set; }
    string DataSourceFile { get; set; }
    void LoadExternListSource();
  }
}
