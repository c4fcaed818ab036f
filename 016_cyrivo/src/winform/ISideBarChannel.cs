/*
 * Side-bar operations Librarian forwards per book OID: activate, save, close, cancel checks.
 */
using cyrivo.app.core;

namespace cyrivo.winform
{
 interface ISideBarChannel
 {
  bool CancelDeActivateGroup(int oid);
  void ActivateGroup(CtorBook owner);
  bool CancelCloseGroup(int oid);
  bool SaveGroup(int oid);
  void CloseGroup(int oid);
 }
}
