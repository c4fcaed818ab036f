/*
 * Error thrown by WinFormBook and TabControlHelper for keys or extensions they cannot find or
 * already hold.
 */
using cyrivo.app;

namespace cyrivo.winform
{
   public class WinFormBookException : CYRIVOException
   {
      public WinFormBookException(string message) : base (message)
      {

      }
   }
}
