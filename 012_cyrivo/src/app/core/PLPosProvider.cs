/*
 * Holds the PLPos of one price list, owned either by a user or by a VPContract, and sorted by
 * Order unless another sorting is given. It creates positions and groups with default values,
 * gives each the same VPContract and Anwender pair, and saves right away. It deletes a group
 * together with its positions and lists positions that are obsolete at a given date.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using cyrivo.xpo;

namespace cyrivo.app.core {
  public class PLPosProvider : CYRIVOCollection {
    internal PLPosProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty) {
      if (Sorting.Count == 0)
        Sorting = new SortingCollection(new SortProperty(nameof(PLPos.Order), DevExpress.Xpo.DB.SortingDirection.Ascending));
    }
    public Anwender Anwender {
      get {
        // If the owner is a VPContract, the user is taken from the contract, so Parent must be one
        // of the two.
        Anwender anwender = Parent as Anwender;
        if (anwender != null) return anwender;
        return VPContract.Anwender;
      }
    }
    public VPContract VPContract {
      get { return Parent as VPContract; }
    }
    public CYRIVOCollection Coll_PLPosKtg {
      get {
        if (VPContract == null) return Anwender.Coll_PLPosKtg;
        return VPContract.Coll_PLPosKtg;
      }
    }
    public bool IsVP {
      get {
        // Decided by the first position alone; an empty list reports false.
        if (Count == 0) return false;
        return ((PLPos)this[0]).IsVP;
      }
    }
    public PLPos AddNewPLPos(PLPosKtg ktg = null) {
      // Order is the group's current position count, so the new position goes last; in a newly
      // created group it gets 0.
      int order = 0;
      var pos = Factory.XPO.NewEO<PLPos>(Session);
      pos.VPContract = VPContract;
      pos.Anwender = Anwender;
      if (ktg == null)
        ktg = AddNewPLPosKtg();
      else order = ktg.Coll_PLPos.Count;
      pos.PLPosKtg = ktg;
      pos.Bezeichnung = "Neue Leistung";
      pos.ShortName = "KBez";
      pos.Order = order;
      Add(pos);
      // Saves the whole collection, so the new position is persisted immediately.
      Save();
      return pos;
    }
    public PLPosKtg AddNewPLPosKtg(string bezeichnung = null) {
      var ktg = Factory.XPO.NewEO<PLPosKtg>(Coll_PLPosKtg.Session);
      if (string.IsNullOrEmpty(bezeichnung))
        bezeichnung = "Gruppe " + (Coll_PLPosKtg.Count + 1).ToString();
      ktg.VPContract = VPContract;
      ktg.Anwender = Anwender;
      ktg.Bezeichnung = bezeichnung;
      ktg.Order = Coll_PLPosKtg.Count;
      Coll_PLPosKtg.Add(ktg);
      Coll_PLPosKtg.Save();
      return ktg;
    }

    public bool DeletePLPosKtg(PLPosKtg ktg) {
      // Returns false without deleting anything if any position in the group is in use.
      if (!ktg.IsDeletable)
        return false;
      // Walks backwards; each position is taken out of this list by Oid if it is there, then
      // deleted.
      for (int i = ktg.Coll_PLPos.Count - 1; i >= 0; i--) {
        var plPos = ktg.Coll_PLPos[i] as PLPos;
        var objPos = Lookup(plPos.Oid);
        if (objPos != null)
          Remove(objPos);
        plPos.Delete();
      }
      ktg.Delete();
      Coll_PLPosKtg.Save();
      // Reports whether the group actually ended up deleted.
      return ktg.IsDeleted;
    }

    public List<PLPos> ListOfObsoletPLPos(DateTime expirationDate) {
      var obsPLPos = new List<PLPos>();
      foreach (PLPos plPos in this) {
        if (plPos.IsObsoletAtThisDate(expirationDate)) {
          obsPLPos.Add(plPos);
        }
      }
      if (obsPLPos.Count > 1) obsPLPos.Sort();
      return obsPLPos;
    }
  }
}
