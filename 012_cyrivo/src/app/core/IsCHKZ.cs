/*
 * Boolean property type that PLPos uses to store its IsCHKZ flag.
 */
namespace cyrivo.app.core {
  public class IsCHKZ : xpo.PropertyBaseBool {
    public IsCHKZ() : base() {
    }
  }
}
