/*
 * Lets callers read a book name, show validation errors, and dispose.
 */
using cyrivo.winform;

namespace cyrivo.app.core
{
 public interface ILibrarian : System.IDisposable
 {
  string GetBookName();
  void ShowValidationErrorInfo();
 }
}
