/*
 * Disposable extension contract with hooks for loading data, activation, deactivation, veto checks
 * and save, plus display data: caption, hint, tab colour, image, control and preferred style. It
 * also carries validation errors and a change event.
 */
using System.Drawing;
using cyrivo.xpo.validation;

namespace cyrivo.xo
{
 public interface IExtension : cyrivo.app.IAppInterface, System.IDisposable
 {
  void LoadDataSource();
  void Activating();
  void DeActivating();
  bool CancelDeActivate();
  bool CancelClose();
  bool Save();
  bool SaveOnDeActivating { get; }
  new void Dispose();

  string Caption { get; }
  string Hint { get; }
  Color TabBackColor{get;}
  string ImageKey { get; }
  int ImageIndex { get; }
  event ExtensionChangedEventHandler ExtensionChanged;
  object Control { get; }
  XOStyleInfo PreferredStyle { get; }
  ValidationErrorInfoList ErrorInfoList { get; }
 }

 public delegate void ExtensionChangedEventHandler(object sender,ExtensionChangedEventArgs e);
}
