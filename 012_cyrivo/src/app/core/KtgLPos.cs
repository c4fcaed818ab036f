namespace cyrivo.app.core {
  public class KtgLPos : xpo.PropertyBaseString {
    /// <summary>
    /// Property type for the category label of a position.
    /// </summary>
    public KtgLPos() : base() {
    }
  }
}
