/*
 * Loads the current calendar user's resource settings from the global session, sorted by Order.
 * The constructor first makes sure every resource in LCDBMinister.LCResources has a setting. It
 * adds missing ones as visible, renumbers all settings and commits only if something was added. It
 * then subscribes to each setting's Saved event and re-raises it through its own Saved event.
 * Sorted views return fresh lists filtered by visibility or resource type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using drametro.helper.list;
using DevExpress.Data.Filtering;

namespace drametro.scheduler.desktop
{
internal class XPCollLCResourceSetting : XPCollection<LCResourceSetting>
{

   public XPCollLCResourceSetting()
      : base(LCDBConnection.GlobalSession, new BinaryOperator("UserGuid", LCSession.CurrentSession.CalendarUser.UserGuid, BinaryOperatorType.Equal), new SortProperty("Order", SortingDirection.Ascending))
   {
      this.ReOrganizeSettings();
      pDelegateResourceSettingSaved();
   }

   public void ReOrganizeSettings()
   {
      bool wasChanged = false;
      // neue Resourcen bekommen Default-Einstellung
      XPCollResource coll = LCDBMinister.LCResources;
      // The index r in the resource cache gives a new setting its provisional Order r + 1, which
      // pReOrderList replaces straight after.
      for (int r = 0; r < coll.Count; r++)
      {
         if (!this.Contains(coll[r].Oid))
         {
            // The collection's session must be a UnitOfWork, since the setting constructor needs
            // one; any other session type makes this cast throw.
            LCResourceSetting setting = new LCResourceSetting((UnitOfWork)base.Session);
            setting.UserGuid = LCSession.CurrentSession.CalendarUser.UserGuid;
            setting.ResourceOid = coll[r].Oid;
            setting.Order = r + 1;
            setting.Visible = true;
            setting.Saved += new LCResourceSetting.ResourceSettingSaved(this.pResSettingSaved);
            base.Add(setting);
            wasChanged = true;
         }
      }
      // Anpassen der Order der einzelnen Resources, inaktive bekommen 0
      if (wasChanged)
      {
         this.pReOrderList();
         // Only runs when settings were added, so opening an already complete set writes nothing.
         LCDBMinister.CommitChanges();
      }
   }

   private void pReOrderList()
   {
      // Numbers follow the collection's current order, with inactive resources set to 0. Example:
      // active, inactive, active become 1, 0, 2.
      int actOrder = 1;
      for (int s = 0; s < base.Count; s++)
      {
         if (base[s].Aktiv)
            base[s].Order = actOrder++;
         else // nicht aktive Ressourcen bekommen keine Order 
            base[s].Order = 0;

      }
   }

   private void pDelegateResourceSettingSaved()
   {
      // Forwards the Saved event of every setting currently in the collection.
      foreach (LCResourceSetting s in this)
         s.Saved += new LCResourceSetting.ResourceSettingSaved(this.pResSettingSaved);
   }
   public event LCResourceSetting.ResourceSettingSaved Saved;
   private void pResSettingSaved(object sender)
   {
      if (this.Saved != null)
         this.Saved(sender);
   }
   /// <summary>
   /// Linear scan returning the first setting for the resource, or null if there is none; Contains
   /// is built on it.
   /// </summary>
   public LCResourceSetting ResourceSetting(int resourceOid)
   {
      foreach (LCResourceSetting setting in this)
         if (setting.ResourceOid == resourceOid)
            return setting;
      return null;
   }
   public bool Contains(int resourceOid)
   {
      return this.ResourceSetting(resourceOid) != null;
   }
   public IList<LCResourceSetting> VisibleResourceSetting
   {
      // Each access builds a new list, so it reflects Visible flags at the time it is read.
      get { return new SortedResourceSettingDevice(this, true); }
   }
   public IList<LCResourceSetting> TherapistsResourceSetting
   {
      get { return new SortedResourceSettingDevice(this, ResourceType.Therapist); }
   }
   public IList<LCResourceSetting> RoomsResourceSetting
   {
      get { return new SortedResourceSettingDevice(this, ResourceType.Room); }
   }
   public class SortedResourceSettingDevice : SortedList<LCResourceSetting>
   {
      internal SortedResourceSettingDevice(XPCollLCResourceSetting collResourceSetting, ResourceType resType) : base(new SortedResourceSettingDeviceComparer())
      {
         // Filtering by type ignores visibility, so hidden therapists and rooms are included.
         foreach (LCResourceSetting setting in collResourceSetting)
            if (setting.Resource.ResourceType == resType)
               base.Add(setting);
      }
      internal SortedResourceSettingDevice(XPCollLCResourceSetting collResourceSetting, bool onlyVisible = true) : base(new SortedResourceSettingDeviceComparer())
      {
         foreach (LCResourceSetting setting in collResourceSetting)
            if (!onlyVisible)
               base.Add(setting);
            else if (setting.Visible)
               base.Add(setting);
      }
   }

   internal class SortedResourceSettingDeviceComparer : IComparer<LCResourceSetting>
   {
      public SortedResourceSettingDeviceComparer()
      {
      }
      #region IComparer Members

      public int Compare(LCResourceSetting x, LCResourceSetting y)
      {
         // Ordering uses Order alone; inactive settings all share 0 and so compare as equal.
         return x.Order.CompareTo(y.Order);
      }

      #endregion
   }

}
}
