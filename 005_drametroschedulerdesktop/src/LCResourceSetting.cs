/*
 * Persists one user's display setting for one resource, namely its position and visibility, keyed
 * by user guid and resource Oid. Permissions and the active state are not stored here. They are
 * read from the resource, which is looked up from LCDBMinister.LCResources on every access. A
 * Saved event lets a containing collection react to each completed save.
 */
using System;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
internal class LCResourceSetting : XPObject
{

   #region UserGuid
   private Guid _UserGuid;
   public Guid UserGuid
   {
      get { return _UserGuid; }
      set { SetPropertyValue("UserGuid", ref _UserGuid, value); }
   }
   #endregion

   #region ResourceOid
   private int _ResourceOid;
   public int ResourceOid
   {
      get { return _ResourceOid; }
      set { SetPropertyValue("ResourceOid", ref _ResourceOid, value); }
   }
   #endregion

   #region Order
   private int _Order;
   public int Order
   {
      get { return _Order; }
      set { SetPropertyValue("Order", ref _Order, value); }
   }
   #endregion

   #region Visible
   private bool _Visible;
   public bool Visible
   {
      get { return _Visible; }
      set { SetPropertyValue("Visible", ref _Visible, value); }
   }
   #endregion

   public bool IsReadableByCurrentUser
   {
      get { return this.Resource.IsReadableByCurrentUser; }
   }

   public bool IsWritableByCurrentUser
   {
      get { return this.Resource.IsWritableByCurrentUser; }
   }

   public LCResource Resource
   {
      // Looked up by ResourceOid on each call, so the three properties above fail in the same way
      // if the Oid matches no resource.
      get { return LCDBMinister.LCResources.GetLCResource(this.ResourceOid); }
   }

   // liefert true, wenn die korrespondierende Ressource nicht deaktiviert ist.
   public bool Aktiv
   {
      get { return this.Resource.Aktiv; }
   }

   public delegate void ResourceSettingSaved(object sender);
   public event ResourceSettingSaved Saved;
   protected override void OnSaved()
   {
      // The event fires only after the base save handler has run.
      base.OnSaved();
      if (this.Saved != null)
         this.Saved(this);
   }

   public LCResourceSetting(UnitOfWork session)
      : base(session)
   {
   }
}
}
