/*
 * Stores a group of price-list positions. Like PLPos, it belongs to a user and optionally to a
 * VPContract. Its PLPos children are aggregated, so XPO deletes them with the group. IsInUse,
 * Obsolet and IsDeletable are derived from those children. Coll_PLPosKtg returns the list of
 * sibling groups, taken from the contract if there is one and from the user otherwise.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using cyrivo.xpo;

namespace cyrivo.app.core {
  [Indices(nameof(Anwender))]
  public class PLPosKtg : CYRIVOObject {
    protected PLPosKtg(Session session) : base(session) {
      //nur damit der Kontext nicht scheitert
    }
    [Association, Persistent("FK_Anwender")]
    public Anwender Anwender {
      get { return GetParent<Anwender>(); }
      set { SetParent<Anwender>(value); }
    }
    [Association, Persistent("FK_VPContract")]
    public VPContract VPContract {
      get { return GetParent<VPContract>(); }
      set { SetParent<VPContract>(value); }
    }
    [Association(typeof(PLPos)), Aggregated]
    public CYRIVOCollection Coll_PLPos { get { return GetChildren(typeof(PLPos)); } }
    /// <summary>
    /// GUI ein menschenlesbarer Name der LPosKtg
    /// </summary>
    [Size(24)]
    public string Bezeichnung {
      get { return GetValue<string, Bezeichnung>(); }
      set { SetValue<Bezeichnung>(value); }
    }
    /// <summary>
    /// Ein Index zur Sortierung
    /// </summary>
    public int? Order {
      get { return GetValue<int?, Order>(); }
      set { SetValue<Order>(value); }
    }
    /// <summary>
    /// True wenn mindestens ein PLPos benutzt wird
    /// </summary>
    public bool IsInUse {
      get {
      if (IsNew) return false;
      // The group is in use as soon as any child position is referenced by a Verordnung; each
      // child runs its own count query.
      foreach (PLPos plPos in Coll_PLPos)
        if (plPos.IsInUse) return true;
      return false;
      }
    }
    public bool Obsolet {
      get {
        // A group with no positions is never obsolete; otherwise every position must be obsolete,
        // so two positions where one has no Ende keep the group active.
        if (IsNew || Coll_PLPos.Count == 0) return false;
        foreach (PLPos plPos in Coll_PLPos)
          if (!plPos.Obsolet) return false;
        return true;
      }
    }
    public bool IsVP {
      get { return VPContract != null; }
    }
    internal CYRIVOCollection Coll_PLPosKtg {
      get {
        if (VPContract == null) return Anwender.Coll_PLPosKtg;
        return VPContract.Coll_PLPosKtg;
      }
    }
    public override bool IsEmpty {
      get {
        if (IsNew)//neue mit Bezeichnung zeigen
          return helper.String.IfNull(Bezeichnung).Trim() == "";
        return base.IsEmpty;
      }
    }
    public override bool IsDeletable {
      get {
        // Deletion needs both: no child position in use, and the base class's permission.
        return !IsInUse && base.IsDeletable;
      }
    }
    public override string ToString() {
      return Bezeichnung;
    }
  }
}
