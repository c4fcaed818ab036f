using System;
using System.Collections.Generic;
using cyrivo.app.core;

namespace cyrivo.winform {

  /// <summary>
  /// Beschreibung eines XO-Typs, wie sie seine statische Eigenschaft XOInfo liefert: der Typ, sein lesbarer Name,
  /// der EO-Typ, den er zeigt, und für welche Berufe er angeboten und vorgewählt wird.
  /// </summary>
  public abstract class XOInfoBase : IXOInfo {
    protected XOInfoBase(Type xoType) {
      Type = xoType;
      ReadableName = xoType.Name;
      Description = "";
    }

    public Type Type { get; private set; }

    public string ReadableName { get; set; }

    public string Description { get; set; }

    public string EOTypeName { get; set; }

    public abstract List<IProfession> Profession { get; }

    public abstract bool IsDefault(IProfession profession);
  }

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
