/*
 * Boolean property type behind PLPos.IsHB. It registers a validator that allows only one position
 * per price list to have the flag set. The validator walks the owning PLPos's PLPosList and fails
 * as soon as another position, compared by Oid, already has IsHB true.
 */
using System;
using System.Collections.Generic;

namespace cyrivo.app.core {
  public class IsHB : xpo.PropertyBaseBool {

    protected IsHB() {
      AddValidation(typeof(VOIsHBonlyOnce).Name);
    }
    class VOIsHBonlyOnce : xpo.validation.ValidationBase {
      protected PLPos PLPos { get { return ParentPO.Parent as PLPos; } }
      protected PLPosProvider PLPosList {
        get {
          if (PLPos != null) return PLPos.PLPosList;
          return null;
        }
      }
      public override bool Validate(bool? value) {
        // A null value counts as false, so clearing the flag passes at once; a position with no
        // list also passes.
        value = value.GetValueOrDefault(false);
        if (!value.Value || PLPosList == null) return true;
        foreach (PLPos exPLPos in PLPosList) {
          if (exPLPos.Oid != PLPos.Oid && exPLPos.IsHB) {
            return false;
          }
        }
        return true;
      }
      public override string ErrorText {
        get { return "Eine Position 'Hausbesuch' ist bereits vorhanden.\nPro Preisliste kann nur 1 Hausbesuch festgelegt werden"; }
        set { }
      }
      public override Type ValueType {
        get { return typeof(bool); }
      }
    }
  }
}
