/*
 * Boolean property type behind PLPos.IsKm. Its validator allows at most one Kilometergeld position
 * per price list. It scans the owning PLPos's PLPosList for any other Oid with IsKm set.
 */
using System;
using System.Collections.Generic;

namespace cyrivo.app.core {
  public class IsKm : xpo.PropertyBaseBool {
    protected IsKm() {
      AddValidation(typeof(VOIsKMonlyOnce).Name);
    }
    class VOIsKMonlyOnce : xpo.validation.ValidationBase {
      protected PLPos PLPos { get { return ParentPO.Parent as PLPos; } }
      protected PLPosProvider PLPosList {
        get {
          if (PLPos != null) return PLPos.PLPosList;
          return null;
        }
      }
      public override bool Validate(bool? value) {
        // Null is treated as false; only setting the flag triggers the scan, and a position with
        // no list passes.
        value = value.GetValueOrDefault(false);
        if (!value.Value || PLPosList == null) return true;
        foreach (PLPos exPLPos in PLPosList) {
          if (exPLPos.Oid != PLPos.Oid && exPLPos.IsKm) {
            return false;
          }
        }
        return true;
      }
      public override string ErrorText {
        get { return "Eine Position 'Kilometergeld' ist bereits vorhanden.\nPro Preisliste kann nur 1 Kilometergeld festgelegt werden"; }
        set { }
      }
      public override Type ValueType {
        get { return typeof(bool); }
      }
    }



  }
}
