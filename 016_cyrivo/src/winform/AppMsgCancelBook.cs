/*
 * Two AppMsgCancelBase messages that carry a CtorBook and return it as their Signation. The
 * closing message inherits everything from the deactivating one and differs from it only by type.
 */
using cyrivo.app.core;

namespace cyrivo.winform {
  public class AppMsgCancelBookDeActivating : AppMsgCancelBase {
    private CtorBook _CtorBook;

    public AppMsgCancelBookDeActivating(CtorBook ctorBook) {
      _CtorBook = ctorBook;
    }

    public override object Signation {
      get {
        return _CtorBook;
      }
    }
  }

  public class AppMsgCancelBookClosing : AppMsgCancelBookDeActivating {
    public AppMsgCancelBookClosing(CtorBook ctorBook) : base(ctorBook) { }
  }

}
