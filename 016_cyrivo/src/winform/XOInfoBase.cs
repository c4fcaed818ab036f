using System;
using System.Collections.Generic;
using cyrivo.app.core;

namespace cyrivo.winform {

  /// <summary>
  /// Offered to every known profession, but never a default for any of them.
  /// </summary>
  public class CommonXOInfo : XOInfoBase {
    public CommonXOInfo(Type xoType) : base(xoType) { }

    public override List<IProfession> Profession {
      get { return ProfessionList.Professions; }
    }

    public override bool IsDefault(IProfession profession) {
      return false;
    }
  }

  /// <summary>
  /// A default for every profession, so it always survives the default-profession filter.
  /// </summary>
  public class DefaultXOInfo : CommonXOInfo {
    public DefaultXOInfo(Type xoType) : base(xoType) { }

    public override bool IsDefault(IProfession profession) {
      return true;
    }
  }
}
