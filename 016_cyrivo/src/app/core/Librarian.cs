/*
 * Keeps books keyed by OID, creating each one lazily through the subclass's CreateBook the first
 * time it is activated, and tracks a single active book. Activation, save, the cancel checks and
 * close go to an optional side bar made in the constructor as well as to the book. BookEvent
 * reports Add, Remove, Show and Hide to subscribers. The constructor subscribes to app messages so
 * this librarian can claim ownership of books it holds. Dispose unsubscribes, then disposes the
 * side bar and every book and clears the dictionary.
 */
using cyrivo.winform;

namespace cyrivo.app.core
{
 public abstract class Librarian : ILibrarian, IAppMsgListener
 {
  bool _Disposed;
  /// <summary>
  /// Only OIDs of 1 or more are stored, because pCreateBook returns null for smaller ones.
  /// </summary>
  System.Collections.Generic.Dictionary<int, IWinFormBook> _Books=new System.Collections.Generic.Dictionary<int,IWinFormBook>();
  IWinFormBook _ActiveBook;
  /// <summary>
  /// Set while the Show event, side bar activation and OnBookActivated run, so a nested
  /// ActivateBook call from them returns true without switching books.
  /// </summary>
  bool _NoActivateBouncing;
  ISideBarChannel _SideBar;
  BookEventHandler _BookEventHandler;

  public abstract string GetBookName();
  protected abstract IWinFormBook CreateBook(int oid);

  protected Librarian()
  {
   AppMsgDirektor.App.SubscribeThis(this);
   // CreateSideBar is virtual and runs from the base constructor, so an override runs before the
   // derived constructor body. A null result stays null, and the cast throws if the result lacks
   // ISideBarChannel.
   _SideBar=(ISideBarChannel)this.CreateSideBar();
  }

  public void Dispose()
  {
   this.Dispose(true);
   System.GC.SuppressFinalize(this);
  }

  public bool Disposed
  {
   get { return _Disposed; }
  }

  protected virtual void Dispose(bool disposing)
  {
   // A second Dispose call does nothing.
   if(_Disposed) return;
   try
   {
    AppMsgDirektor.App.UnSubscribeThis(this);
    _BookEventHandler=null;
    this.pDisposeSideBar();
    this.pDisposeBooks();
   }
   finally
   {
    // The flag is set even if a step throws, so a failed dispose is not retried.
    _Disposed=true;
   }
  }

  void pDisposeSideBar()
  {
   if(_SideBar==null) return;
   ((System.IDisposable)_SideBar).Dispose();
   _SideBar=null;
  }

  void pDisposeBooks()
  {
   if(_Books==null) return;

   // Books are disposed directly, with no Closed call, Remove event or side bar CloseGroup, and
   // the event handler was already cleared.
   foreach(System.Collections.Generic.KeyValuePair<int,IWinFormBook> e in _Books) e.Value.Dispose();

   _ActiveBook=null;
   _Books=null;
  }

  public virtual Abonnements MsgSubscription
  {
   get 
   {
    Abonnements a=new Abonnements();
    a.AddAbonnement(new Abonnement(typeof(AppMsgBookOwnerLibrarian),new AppMsgForYou<AppMsgBookOwnerLibrarian>(this.pMsgForMe)));
    return a;
   }
  }

  void pMsgForMe(AppMsgBookOwnerLibrarian msg)
  {
   // The first librarian holding the book claims it, and later librarians see Owner set and skip
   // it.
   if(msg.Owner!=null) return;
   if(this.pGetBook(msg.Book.OID)==null) return;
   msg.Owner=this;
  }

  public IWinFormBook ActiveBook
  {
   get { return _ActiveBook; }
  }

  IWinFormBook pGetBook(int oid)
  {
   IWinFormBook book;
   _Books.TryGetValue(oid,out book);
   return book;
  }

  public int Count
  {
   get { return _Books.Count; }
  }

  /// <summary>
  /// Returns true on success. For example, ActivateBook(0) finds no book, pCreateBook returns null
  /// for oid &lt; 1, and a LibrarianException "No such book! 0" is thrown.
  /// </summary>
  protected bool ActivateBook(int oid)
  {
   if(_NoActivateBouncing) return true;

   IWinFormBook book=this.pGetBook(oid);
   if(book==null) book=this.pCreateBook(oid);
   if(book==null) throw new LibrarianException("No such book! "+oid);
   return this.pActivateBook(book);
  }

  bool pActivateBook(IWinFormBook book)
  {
   if(_ActiveBook!=null)
   {
    // Reactivating the current book raises no events, and any other previous book gets Hide before
    // the new book gets Show.
    if(_ActiveBook==book) return true;
    this.pRaiseBookEvent(_ActiveBook,BookAction.Hide);
    _ActiveBook=null;
   }
   _ActiveBook=book;

   book.Activate();

   _NoActivateBouncing=true;
   try
   {
    this.pRaiseBookEvent(book,BookAction.Show);
    // The side bar group is identified by this librarian's book name together with the OID.
    this.pSideBarActivate(new CtorBook(this.GetBookName(),book.OID));
    this.OnBookActivated(book.OID);
   }
   finally
   {
    _NoActivateBouncing=false;
   }

   return true;
  }

  void pSideBarActivate(CtorBook owner)
  {
   if(_SideBar!=null) _SideBar.ActivateGroup(owner);
  }

  IWinFormBook pCreateBook(int oid)
  {
   IWinFormBook book=this.CreateBook(oid);
   if(book==null) return null;

   if(oid<1) return null;
   _Books.Add(oid,book);
   // Add is raised only after the book is stored, so handlers can already find it.
   this.pRaiseBookEvent(book,BookAction.Add);
   return book;
  }

  /// <summary>
  /// Needs an active book. The side bar is saved first and the book only if that succeeds; having
  /// no side bar counts as success.
  /// </summary>
  protected bool Save()
  {
   return this.pSideBarSave(this.ActiveBook.OID)
   && this.ActiveBook.Save();
  }

  bool pSideBarSave(int oid)
  {
   if(_SideBar==null) return true;

   return _SideBar.SaveGroup(oid);
  }


  /// <summary>
  /// Either the side bar or the book can veto. The book is not asked once the side bar cancels, and
  /// having no side bar means no veto.
  /// </summary>
  protected bool CancelDeActivate()
  {
   return this.pSideBarCancelDeActivate(this.ActiveBook.OID) || this.ActiveBook.CancelDeActivate();
  }

  bool pSideBarCancelDeActivate(int oid)
  {
   if(_SideBar==null) return false;

   return _SideBar.CancelDeActivateGroup(oid);
  }


  protected bool CancelClose()
  {
   return this.pSideBarCancelClose(this.ActiveBook.OID) || this.ActiveBook.CancelClose();
  }

  bool pSideBarCancelClose(int oid)
  {
   if(_SideBar==null) return false;

   return _SideBar.CancelCloseGroup(oid);
  }

  protected cyrivo.xpo.validation.ValidationErrorInfoList ErrorInfoList
  {
   get { return ActiveBook.ErrorInfoList; }
  }

  /// <summary>
  /// Needs an active book, and nothing is announced when its list is empty.
  /// </summary>
  public void ShowValidationErrorInfo()
  {
   cyrivo.xpo.validation.ValidationErrorInfoList list=ErrorInfoList;
   if(list.Count==0) return;

   ValidationErrorInfoAnnounce msg=new ValidationErrorInfoAnnounce();

   msg.ValidationErrorInfoList=list;
   Announcer.DistributeAnnounce(msg);
  }

  /// <summary>
  /// An unknown OID counts as already closed. pCloseBook returns true, so the book is disposed
  /// after closing.
  /// </summary>
  protected bool CloseBook(int oid)
  {
   IWinFormBook book=this.pGetBook(oid);
   if(book==null) return true;

   if(this.pCloseBook(book))
   {
    book.Dispose();
    return true;
   }

   return false;
  }

  bool pCloseBook(IWinFormBook book)
  {
   // The book is removed and the active reference cleared before the Remove event. Closed, the
   // side bar and OnBookClosed follow in that order.
   _Books.Remove(book.OID);
   if(book==_ActiveBook) _ActiveBook=null;

   this.pRaiseBookEvent(book,BookAction.Remove);

   book.Closed();

   this.pSideBarClose(book.OID);
   OnBookClosed(book.OID);

   return true;
  }

  void pSideBarClose(int oid)
  {
   if(_SideBar!=null) _SideBar.CloseGroup(oid);
  }

  protected virtual void OnBookActivated(int oid){}

  protected virtual void OnBookClosed(int oid){}

  protected virtual ISideBar CreateSideBar()
  {
   return null;
  }

  internal ISideBar SideBar
  {
   // Null when there is no side bar or it does not implement ISideBar.
   get { return _SideBar as ISideBar; }
  }

  public event BookEventHandler BookEvent
  {
   add { _BookEventHandler+=value; }
   remove { _BookEventHandler-=value; }
  }

  void pRaiseBookEvent(IWinFormBook book,BookAction action)
  {
   if(_BookEventHandler!=null) _BookEventHandler(new BookEventArgs(book,action));
  }
 }

 /// <summary>
 /// Thrown by ActivateBook when no book exists or can be created for an OID.
 /// </summary>
 public class LibrarianException : System.Exception
 {
  public LibrarianException(string message)
   : base(message)
  {
  }
 }

 public sealed class BookEventArgs : System.EventArgs
 {
  public readonly BookAction Action;
  public IWinFormBook Book;

  public BookEventArgs(IWinFormBook book,BookAction action)
  {
   Book=book;
   Action=action;
  }
 }

 public enum BookAction
 {
  Add,
  Remove,
  Show,
  Hide
 }

 public delegate void BookEventHandler(BookEventArgs e);
}
