/*
 * Base app message carrying the OID of the book it concerns.
 */
namespace cyrivo.app.core
{
 public abstract class AppMsgLibrarianBase : AppMsgBase
 {
  public readonly int BookOID;

  public AppMsgLibrarianBase(IAppMsgListener sender,int bookOID)
   : base(sender)
  {
   BookOID=bookOID;
  }
 }
}
