/*
 * Message that carries one extension to a book so the book can bring it to the front, plus an
 * abstract base for book messages that are subscribed by the book's OID. WinFormBook handles
 * AppMsgBookActivateThisXO by looking up the key of the extension and activating it.
 * AppMsgBookXOBase copies its identifiers from the constructor arguments once and never changes
 * them.
 */
using cyrivo.app.core;
using cyrivo.xo;

namespace cyrivo.winform
{
   public class AppMsgBookActivateThisXO : AppMsgBase
   {
      /// <summary>
      /// Extension to activate; a book whose dictionary does not hold this instance ignores the
      /// message.
      /// </summary>
      public IExtension XO;
      //-----------------------------------------------------------------
      //
      // ctor
      //
      //-----------------------------------------------------------------
      public AppMsgBookActivateThisXO(IExtension xo)
      {
         XO = xo;
      }
      //-----------------------------------------------------------------
      //
      // Dispose - release resource
      //
      //-----------------------------------------------------------------
      protected override void Dispose(bool disposing)
      {
         // Drops the reference so the disposed message no longer holds the extension.
         XO = null;
         base.Dispose(disposing);
      }
   }
   public abstract class AppMsgBookXOBase : AppMsgBase
   {
      public readonly WinFormBookArgs Key;
      public readonly int ExtensionOID;
      public readonly int WinFormBookOID;
      //-----------------------------------------------------------------
      //
      // ctor
      //
      //-----------------------------------------------------------------
      public AppMsgBookXOBase(IAppMsgListener sender, int winformbookOID, WinFormBookArgs key)
         : base(sender)
      {
         Key = key;
         // Needs a key with a non-null CtorXPO, otherwise the constructor throws a
         // NullReferenceException.
         ExtensionOID = key.CtorXPO.OID;
         WinFormBookOID = winformbookOID;
      }
      //-----------------------------------------------------------------
      //
      // Message - subscribtion
      //
      //-----------------------------------------------------------------
      public override object Signation
      {
         // Subscription key is the book OID, so only listeners registered for that OID match.
         get { return WinFormBookOID; }
      }
      public override string ToString()
      {
         return WinFormBookOID.ToString();
      }
   }
}
