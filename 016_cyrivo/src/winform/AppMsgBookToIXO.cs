/*
 * Messages a book uses to exchange data with whoever answers them: one asks for a book's session,
 * the other asks for the librarian that owns a book. In both, the sender creates the message,
 * AppMsgDirektor distributes it, a responder fills the public field, and the sender reads that
 * field before disposing the message. Dispose clears the field so a disposed message does not keep
 * the object alive.
 */
using cyrivo.app.core;

namespace cyrivo.winform
{
   /// <summary>
   /// Message zum Holen der Sessionvon einem Book.
   /// </summary>
   public class AppMsgGetBookSession : AppMsgBase
   {
      /// <summary>
      /// Filled in by the responding book; stays null when no book answers.
      /// </summary>
      public DevExpress.Xpo.Session Session;
      //-----------------------------------------------------------------
      //
      // ctor / dtor
      //
      //-----------------------------------------------------------------
      public AppMsgGetBookSession(string bookName, int bookOID)
      {
         _BookOID = bookOID;
         _BookName = bookName;
      }
      //-----------------------------------------------------------------
      //
      // Dispose
      //
      //-----------------------------------------------------------------
      protected override void Dispose(bool disposing)
      {
         Session = null;
         base.Dispose(disposing);
      }
      //-----------------------------------------------------------------
      //
      // Message - subscribtion
      //
      //-----------------------------------------------------------------
      private int _BookOID;
      private string _BookName;
      /// <summary>
      /// Joins book name and OID with a colon, e.g. name "Orders" and OID 7 give "Orders:7";
      /// WinFormBook subscribes to this type using its CtorBook's ToString().
      /// </summary>
      public override object Signation
      {
         get { return string.Format("{0}:{1}", _BookName, _BookOID); }
      }
   }

   /// <summary>
   /// Sent by WinFormBook's Librarian property; the book itself is passed as sender.
   /// </summary>
   public class AppMsgBookOwnerLibrarian : AppMsgBase
   {
      /// <summary>
      /// Set by the responder; WinFormBook.Librarian reads it inside its using block, before
      /// Dispose clears it.
      /// </summary>
      public ILibrarian Owner;
      public AppMsgBookOwnerLibrarian(WinFormBook book)
         : base(book)
      {
      }
      protected override void Dispose(bool disposing)
      {
         Owner = null;
         base.Dispose(disposing);
      }

      public IWinFormBook Book
      {
         // Null when the sender is not an IWinFormBook.
         get { return this.Sender as IWinFormBook; }
      }
   }
}
