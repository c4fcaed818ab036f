using cyrivo.helper.binding;

namespace cyrivo.app.list {

  /// <summary>
  /// Lädt die Liste DataSourceFile des Editors über ExternListData.Loader. Value ist bindbar (PropertyChanged
  /// "Value") und wird auch angezeigt; EditValue ändert nur die Anzeige, ohne in die Bindung zurückzuschreiben.
  /// </summary>
  public class ExternList : BindableComponent, IExternList {
    readonly IExternListEdit _ExternListEdit;
    IExternDataTable _DataTable;
    object _Value;
    object _EditValue;

    public ExternList( IExternListEdit externListEdit ) {
      _ExternListEdit = externListEdit;
      ReLoad();
    }

    public IExternDataTable DataTable => _DataTable;

    public object Value {
      get { return _Value; }
      set {
        _EditValue = value;
        if (object.Equals(_Value, value)) { return; }
        _Value = value;
        PublishPropertyChangedEvent("Value");
      }
    }

    public object EditValue {
      get { return _EditValue; }
      set { _EditValue = value; }
    }

    public void ReLoad() {
      _DataTable = ExternListData.Loader[_ExternListEdit.DataSourceFile];
    }
  }
}
