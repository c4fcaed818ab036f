using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using cyrivo.xpo;

namespace cyrivo.app.core {
  /// <summary>
  /// hält eine Zeittariflogik
  /// </summary>
  public class PLPosTarifChain : CYRIVOCollection, IDevXListEditorDataSource {
    internal PLPosTarifChain(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) {
      // Sorting by start date ascending is needed for the date lookup below.
      if (Sorting.Count == 0)
        Sorting = new SortingCollection(new SortProperty(nameof(PLPosPreis.Beginn), DevExpress.Xpo.DB.SortingDirection.Ascending));
    }
    /// <summary>
    /// Liefert den zum aktuellen Datum gehörigen Tarif
    /// </summary>
    public decimal AktuellerTarif { get { return GetTarif(DateTime.Now); } }
    /// <summary>
    /// zieht den Preiswert von PLPosPreis ein
    /// </summary>
    public decimal GetTarif(DateTime date) {
      // Gives 0 when there is no price or the price has no value.
      return GetPLPosPreis(date)?.Preis.GetValueOrDefault(0.0m) ?? 0.0m;
    }
    /// <summary>
    /// Liefert den zum Datum gültigen PLPosPreis (den letzten mit Beginn nicht nach dem Datum, sonst den ersten).
    /// </summary>
    public PLPosPreis GetPLPosPreis(DateTime date) {
      if (Count == 0) return null;
      PLPosPreis resPreis = this[0] as PLPosPreis;
      // A date before the first start date still gets the earliest price rather than none.
      if(resPreis.Beginn > date) return resPreis;
      for (int i = 1; i < Count; i++) {
        // With prices starting on 1 Jan and 1 Jul, a date on 1 Mar gets the January price.
        if (((PLPosPreis)this[i]).Beginn > date) break;
        resPreis = (PLPosPreis)this[i];
      }
      return resPreis;
    }

    public string DisplayMember { get { return nameof(PLPosPreis.Beginn); } }
  }
}
