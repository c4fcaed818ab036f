/*
 * Validator on PLPos's IsHB and IsKm properties that fails when both flags are true on the same
 * position. It reads both flags from the owning PLPos and ignores the value passed in, so a change
 * to either flag re-checks the pair.
 */
using System;

namespace cyrivo.app.core {
  /// <summary>
  /// können niemals gleichzeitig aktiv sein!
  /// </summary>
  class VOIsHBandKMnotTogether : xpo.validation.ValidationBase {
    public VOIsHBandKMnotTogether(xpo.PropertyBaseBool po):base (po) {
    }
    protected PLPos PLPos { get { return ParentPO.Parent as PLPos; } }
    public override bool Validate(bool? value) {
      if (PLPos == null) return true;
      return !PLPos.IsHB || !PLPos.IsKm;
    }
    public override string ErrorText {
      get { return "Eine Position ist entweder Kilometergeld oder Hausbesuch, aber nicht beides"; }
      set { }
    }
    public override Type ValueType {
      get { return typeof(bool); }
    }
  }
}
