/*
 * Book Librarian manages by OID: activation, close notification, save and veto checks, validation
 * errors.
 */
using cyrivo.xpo.validation;

namespace cyrivo.winform
{
 public interface IWinFormBook : System.IDisposable
 {
  int OID{get;}
  bool Visible{get;}

  void Activate();
  void Closed();
  bool CancelClose();
  bool CancelDeActivate();
  bool Save();

  ValidationErrorInfoList ErrorInfoList { get; }
 }
}
