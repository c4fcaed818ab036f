/*
 * Validator that rejects changing IsHB or IsKm on a PLPos that a Verordnung already references. A
 * property that was not changed passes, and so does a property without a PLPos owner.
 */
using System;

namespace cyrivo.app.core {
  class VOPLPosNotIsUsed : xpo.validation.ValidationBase {
    protected PLPos PLPos { get { return ParentPO.Parent as PLPos; } }
    public override bool Validate(bool? value) {
      if (PLPos == null) return true;
      return !ParentPO.IsDirty || !PLPos.IsInUse;
    }
    public override string ErrorText {
      get { return "Bei einer bereits verwendeten Position kann der Status 'Hausbesuch' oder 'Km-Geld' nicht mehr verändert werden"; }
      set { }
    }
    public override Type ValueType {
      get { return typeof(bool); }
    }
  }
}
