/*
 * Holds the dunning notices (EAMahnung) of one EAHonorar, sorted by Mahnstufe. A CollectionChanged
 * handler throws on every removal while the owning invoice is live, so notices can only be
 * reversed, not removed. CanDun, MahnFakturaList, GesamtBetrag and ReverseIt count only notices
 * that are saved, not disposed and not storniert. MahnFakturaInfo wraps either the invoice or one
 * notice, so both can be listed, shown and reversed the same way.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using cyrivo.app.core;
using cyrivo.xpo;

namespace cyrivo.app.core {
  /// <summary>
  /// Die Coll_Mahnung auf dem EAHonorar
  /// </summary>
  public class MahnungProvider : CYRIVOCollection {
    internal MahnungProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) {
      // Applies the default order only when no sorting was given, so sorting supplied from outside
      // is kept.
      if (Sorting.Count == 0)
        Sorting = new SortingCollection(new SortProperty(nameof(EAMahnung.Mahnstufe), DevExpress.Xpo.DB.SortingDirection.Ascending));
      pDelegateCollectionChanged();
    }

    public EAHonorar EAHonorar { get { return Parent as EAHonorar; } }

    private void pDelegateCollectionChanged() {
      CollectionChanged += (s, e) => {
        EAHonorar honorar = EAHonorar;
        // Removals while the invoice is loading, deleted or disposed are let through, so the block
        // applies only to live invoices.
        if (honorar == null || honorar.IsLoading || honorar.IsDeleted || honorar.Disposed)
          return;
        switch (e.CollectionChangedType) {
          case XPCollectionChangedType.BeforeRemove:
            throw new Exception("Mahnungen sind nicht löschbar!"); //Dieses BL besteht nur um remove explizit zu verhindern!
        }
      };
    }

    /// <summary>
    /// Prüft ob in der Rechnung eine neue Mahnung erstellt werden kann (max. 3 Stufen)!
    /// </summary>
    public bool CanDun {
      get {
        // Reads EAHonorar without a null check, so the collection must belong to an EAHonorar.
        if (!EAHonorar.Einnahme.CanDun) return false;
        int mahnCnt = 0;
        for (var i = 0; i < Count; i++) {
          EAMahnung mahnung = this[i] as EAMahnung;
          if(!mahnung.Disposed && !mahnung.IsNew && !mahnung.Storniert)
            mahnCnt++;
        }
        // Allows up to three active notices: with 0, 1 or 2 counted another may be created, and
        // with 3 the result is false.
        return mahnCnt < 3;
      }
    }

    public List<MahnFakturaInfo> MahnFakturaList {
      get {
        List<MahnFakturaInfo> list = new List<MahnFakturaInfo>();
        // The invoice itself always comes first, followed by the active notices in collection
        // order.
        list.Add(new MahnFakturaInfo(EAHonorar));
        for (int i = 0; i < Count; i++) {
          EAMahnung mahnung = this[i] as EAMahnung;
          if (!mahnung.Disposed && !mahnung.IsNew && !mahnung.Storniert)
            list.Add(new MahnFakturaInfo(mahnung));
        }
        return list;
      }
    }

    public decimal GesamtBetrag {
      get {
        decimal betrag = 0.0m;
        for (var i = 0; i < Count; i++) {
          EAMahnung mahnung = this[i] as EAMahnung;
          if (!mahnung.Disposed && !mahnung.IsNew && !mahnung.Storniert)
            betrag += mahnung.Betrag.GetValueOrDefault();
        }
        return betrag;
      }
    }

    internal void ReverseIt(int stornoNr) {
      // Walks from the last notice to the first, so under the default Mahnstufe order the highest
      // level is reversed first, each with the same stornoNr.
      for (var i = Count - 1; i >= 0; i--) {
        EAMahnung mahnung = this[i] as EAMahnung;
        if (!mahnung.Disposed && !mahnung.IsNew && !mahnung.Storniert)
          mahnung.Einnahme.ReverseIt(stornoNr);
      }
    }

  }

  /// <summary>
  /// Über diese Klasse soll der Anwender Rechnung ODER Mahnung selektieren können, somit ist es irrelevant ob es sich um 'Rechnung' oder 'Mahnung' handelt, zumal einer 'Mahnung'
  /// auch immer eine 'Rechnung' vorrausgegangen ist.
  /// </summary>
  public class MahnFakturaInfo {
    /// <summary>
    /// Holds either the EAHonorar or an EAMahnung under their shared type EARechnung; IsMahnung
    /// tells which one it is.
    /// </summary>
    readonly EARechnung Rechnung;
    internal MahnFakturaInfo(EAHonorar honorar) {
      Rechnung = honorar;
    }
    internal MahnFakturaInfo(EAMahnung mahnung) {
      Rechnung = mahnung;
    }

    public bool IsMahnung {
      get { return Rechnung is EAMahnung; }
    }
    /// <summary>
    /// Der ggf. auf dem Objekt verfügbare Bezeichnung
    /// </summary>
    public string Bezeichnung {
      get { return Rechnung.Bezeichnung; }
    }
    /// <summary>
    /// Die Rechnungsnr. - bei Mahnung mit führender 'M'
    /// </summary>
    public string FormatedRechnNr {
      get { return Rechnung.FormatedRechnNr; }
    }
    public DateTime Rechnungsdatum {
      // Throws if the document has no Datum, because Value is read directly.
      get { return Rechnung.Datum.Value; }
    }
    public DateTime? Zahlungsfrist {
      get {
        var frist = Rechnung.Einnahme.Zahlungsfrist;
        // A Zahlungsfrist of DateTime.MinValue is reported as null, meaning no deadline.
        return frist > DateTime.MinValue ? frist : default(DateTime?);
      }
    }
    public decimal Betrag {
      get { return Rechnung.Betrag.GetValueOrDefault(); }
    }
    public bool Bezahlt {
      get { return Rechnung.Einnahme.Bezahlt; }
    }
    public bool Storniert {
      get { return Rechnung.Storniert; }
    }
    public bool IsOverdue {
      get { return Rechnung.Einnahme.IsOverdue; }
    }
    public bool CanReverse {
      // Only notices can be reversed here; the invoice entry always returns false.
      get { return IsMahnung && Rechnung.Einnahme.CanReverse; }
    }
    public string Beschreibung {
      get { return string.Format("{0} vom {1} (Nr: {2})", Rechnung.Bezeichnung, Rechnungsdatum.ToShortDateString(), Rechnung.FormatedRechnNr); }
    }
    public void Reverse() {
      // Throws NotSupportedException instead of returning when CanReverse is false.
      if (!CanReverse)
        throw new NotSupportedException("Nicht stornierbar!");
      FinanzMinister.Finanz.Reverse(Rechnung);
    }
    public override string ToString() {
      return Beschreibung;
    }
  }
}
