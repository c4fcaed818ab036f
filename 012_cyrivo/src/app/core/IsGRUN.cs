/*
 * Boolean property type that PLPos uses to store its IsGRUN flag.
 */
namespace cyrivo.app.core {
  public class IsGRUN : xpo.PropertyBaseBool {
    public IsGRUN() : base() {
    }
  }
}
