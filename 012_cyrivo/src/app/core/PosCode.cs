/*
 * String property type that PLPos uses to store its PosCode value.
 */
namespace cyrivo.app.core {
  public class PosCode : xpo.PropertyBaseString {
    public PosCode() : base() {
    }
  }
}
