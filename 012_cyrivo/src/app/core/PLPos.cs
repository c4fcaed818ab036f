/*
 * Stores one price-list position. It belongs to a user and, for a contract list, also to a
 * VPContract. It is grouped under a PLPosKtg and carries dated prices (PLPosPreis). XPO builds the
 * price collection as a PLPosTarifChain sorted by Beginn. AktuellerPreis takes from it the latest
 * price already in effect and creates a first price when none exists. PLPosList returns the list
 * this position belongs to, which the IsHB and IsKm validators scan. IsInUse counts referencing
 * Verordnung rows; it controls deletion and whether the IsHB and IsKm flags may change.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using cyrivo.xpo;


namespace cyrivo.app.core {
  /// <summary>
  /// Eine Preislisten Position ist Besitzer des PLPosPreis
  /// </summary>
  [Indices(nameof(Anwender), nameof(PLPosKtg))]//Für die Abfrage VP vs. private Daten extrem wichtig
  public class PLPos : CYRIVOObject {
    protected PLPos(Session session) : base(session) {
      //nur damit der Kontext nicht scheitert
    }

    /// <summary>
    /// Validations are added after loading and whenever Anwender is set outside loading, so both
    /// loaded and newly created positions get them.
    /// </summary>
    protected override void OnLoaded() {
      base.OnLoaded();
      pAddRemoveValidation();
    }
    [Association, Persistent("FK_Anwender")]
    public Anwender Anwender {
      get { return GetParent<Anwender>(); }
      set {
        SetParent<Anwender>(value);
        if (!IsLoading) pAddRemoveValidation();
      }
    }
    [Association, Persistent("FK_VPContract")]
    public VPContract VPContract {
      get { return GetParent<VPContract>(); }
      set { SetParent<VPContract>(value); }
    }
    [Association, Persistent("FK_PLPosKtg")]
    public PLPosKtg PLPosKtg {
      get { return GetParent<PLPosKtg>(); }
      set { SetParent<PLPosKtg>(value); }
    }
    protected override XPCollection CreateCollection(XPMemberInfo property) {
      // Swaps in PLPosTarifChain for Coll_PLPosPreis; the cast in TarifChain and the ascending
      // Beginn order used by AktuellerPreis depend on this.
      if (property.Name.Equals("Coll_PLPosPreis"))
        return new PLPosTarifChain(Session, this, property);
      return base.CreateCollection(property);
    }
    [Association(typeof(Verordnung))]
    private CYRIVOCollection Coll_Verordnung { get { return GetChildren(typeof(Verordnung)); } }
    [Association(typeof(Leistung))]
    private CYRIVOCollection Coll_Leistung { get { return GetChildren(typeof(Leistung)); } }
    [Association(typeof(PLPosPreis))]
    private CYRIVOCollection Coll_PLPosPreis { get { return GetChildren(typeof(PLPosPreis)); } }
    /// <summary>
    /// Die enthaltenen Preise sind aufsteigend sortiert.
    /// </summary>
    public PLPosTarifChain TarifChain { get { return (PLPosTarifChain)Coll_PLPosPreis; } }
    /// <summary>
    /// Muss für sortierte Datasourcen vorhanden sein (position bei neu erstellten Objekten nur >= 0 wenn DB.Save() aufgerufen wurde)
    /// </summary>
    public int? Order {
      get { return GetValue<int?, Order>(); }
      set { SetValue<Order>(value); }
    }
    [Size(100)]
    public string PosCode {
      get { return GetValue<string, PosCode>(); }
      set { SetValue<PosCode>(value); }
    }
    [Size(12)]
    public string ShortName {
      get { return GetValue<string, ShortName>(); }
      set { SetValue<ShortName>(value); }
    }
    [Size(100)]
    public string Bezeichnung {
      get { return GetValue<string, Bezeichnung>(); }
      set { SetValue<Bezeichnung>(value); }
    }
    public int? Dauer {
      get { return GetValue<int?, Dauer>(); }
      set { SetValue<Dauer>(value); }
    }
    public bool IsHB {
      get { return GetValue<bool, IsHB>(); }
      set { SetValue<IsHB>(value); }
    }
    public bool IsKm {
      get { return GetValue<bool, IsKm>(); }
      set { SetValue<IsKm>(value); }
    }
    public bool IsCHKZ {
      get { return GetValue<bool, IsCHKZ>(); }
      set { SetValue<IsCHKZ>(value); }
    }
    public bool IsGRUN {
      get { return GetValue<bool, IsGRUN>(); }
      set { SetValue<IsGRUN>(value); }
    }
    /// <summary>
    /// Protokolliert wann es in der Preisliste nicht mehr auftauchen wird.
    /// </summary>
    public DateTime? Ende {
      get { return GetValue<DateTime?, Ende>(); }
      set { SetValue<Ende>(value); }
    }
    internal PLPosProvider PLPosList {
      get {
        // Without a VPContract, the list is fetched from the user by the user's own Oid; otherwise
        // the contract's provider is used.
        if (VPContract == null)
          return Anwender.GetPrivatePreisliste(Anwender.Oid); //Es wird immer nur die private Preisliste zurückgegeben
        return VPContract.PLPosProvider;
      }
    }
    public bool IsVP {
      get { return VPContract != null; }
    }
    public string KtgLPos {
      // Requires a PLPosKtg to be assigned.
      get { return PLPosKtg.Bezeichnung; }
    }
    public bool Obsolet {
      // Ende is exclusive: a position ending exactly now is not yet obsolete, and one without Ende
      // never becomes obsolete.
      get { return Ende.HasValue ? Ende.Value < DateTime.Now : false; }
    }
    public bool IsObsoletAtThisDate(DateTime date) {
      return Ende.HasValue ? Ende.Value < date : false;
    }
    public bool IsInUse {
      get {
        if (IsNew) return false;
        // Counts Verordnung rows that are not soft-deleted (GCRecord IS NULL) and reference this
        // Oid, read straight from the database.
        int cnt = (int)Session.ExecuteScalar("SELECT Count(*) FROM Verordnung WHERE GCRecord IS NULL AND FK_PLPos = " + Oid.ToString());
        return cnt > 0;
      }
    }
    internal bool PreisIsObsolet(PLPosPreis preis) {
      // A price is obsolete if it started before today and is not the current one; e.g. with
      // prices starting 30 and 10 days ago, the older is obsolete and the newer is current.
      return (preis.Beginn < DateTime.Today && !PreisIsAktuell(preis));
    }
    public bool PreisIsAktuell(PLPosPreis preis) {
      // Compares Oids with the price that AktuellerPreis picks; this call may create a first price
      // if the chain is empty.
      return AktuellerPreis.Oid.Equals(preis.Oid);
    }
    /// <summary>
    /// Determines which tariff is current - the one with the latest 'Beginn' date that has a value !> today
    /// </summary>
    public PLPosPreis AktuellerPreis {
      get {
        PLPosPreis priceToReturn = null;
        // An empty chain gets a first price starting today, which is saved immediately.
        if (Coll_PLPosPreis.Count == 0)
          priceToReturn = AddPreis();
        // Scans the ascending chain from the end, so the first hit is the latest price already in
        // effect; e.g. with prices starting 10 days ago and 5 days ahead, the first one is
        // returned.
        for (var i = Coll_PLPosPreis.Count - 1; i >= 0; i--) {
          PLPosPreis preis = Coll_PLPosPreis[i] as PLPosPreis;
          if (preis.Beginn <= DateTime.Today) {
            priceToReturn = preis;
            break;
          }
        }
        // If every price starts in the future, the earliest one is used.
        if (priceToReturn == null)
          priceToReturn = Coll_PLPosPreis[0] as PLPosPreis;
        return priceToReturn;
      }
    }
    /// <summary>
    /// Determines the current price or zero decimal.
    /// </summary>
    public decimal Preis { get { return AktuellerPreis.Preis.GetValueOrDefault(0.0m); } }
    public PLPosPreis AddPreis() {
      // Creates the price in the collection's session, so adding and saving happen in the same
      // session.
      var posPreis = Factory.XPO.NewEO<PLPosPreis>(Coll_PLPosPreis.Session);
      posPreis.Beginn = DateTime.Today;
      Coll_PLPosPreis.Add(posPreis);
      // Saves at once, so a new price is persisted as soon as it is added.
      Coll_PLPosPreis.Save();
      return posPreis;
    }
    private void pAddRemoveValidation() {
      // The third argument passes the flag's property object, which the VOIsHBandKMnotTogether
      // constructor takes.
      AddValidation(nameof(IsHB), typeof(VOIsHBandKMnotTogether).Name, Property(nameof(IsHB)));
      AddValidation(nameof(IsKm), typeof(VOIsHBandKMnotTogether).Name, Property(nameof(IsKm)));
      //aber nicht nach abgeschlossener Verordnung, sonst löscht die Logik evtl. die Einnahme
      AddValidation(nameof(IsHB), typeof(VOPLPosNotIsUsed).Name);
      // VOPLPosNotIsUsed on both flags rejects changing either one once a Verordnung references
      // this position.
      AddValidation(nameof(IsKm), typeof(VOPLPosNotIsUsed).Name);
    }

    public override bool IsDeletable {
      get {
        // Deletion needs both: no referencing Verordnung, and the base class's permission.
        return !IsInUse && base.IsDeletable;
      }
    }

    public override bool IsEmpty {
      get {
        // A new position counts as empty while its Bezeichnung is null or blank; saved positions
        // use the base rule.
        if (IsNew)
          return helper.String.IfNull(Bezeichnung).Trim() == "";
        return base.IsEmpty;
      }
    }
    public override string ToString() {
      return ShortName;
    }
  }
}
