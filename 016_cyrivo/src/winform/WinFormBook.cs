/*
 * Abstract user control that holds a set of extensions, each shown in its own tab and keyed by
 * WinFormBookArgs. _XODictionary maps keys to the extensions the book creates through the factory
 * and disposes, while TabControlHelper keeps one page per key; add and remove keep both in step.
 * Changing the active extension deactivates the current one (veto, optional save, DeActivating)
 * before loading and activating the next, and virtual hooks let subclasses react at each step.
 * Book-level Save, CancelDeActivate, CancelClose and ErrorInfoList combine the session with every
 * extension. The book answers session and activation messages from AppMsgDirektor and unsubscribes
 * first when it is disposed.
 */
using DevExpress.LookAndFeel;
using System;
using DevExpress.XtraEditors;
using cyrivo.xo;
using cyrivo.xpo;
using System.Collections.Generic;
using System.ComponentModel;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.xpo.validation;

namespace cyrivo.winform
{
   public abstract class WinFormBook : XtraUserControl, IWinFormBook, IAppMsgListener
   {
      /// <summary>
      /// Passed to every extension the factory creates; its OID is the book's OID and its
      /// ToString() is the session subscription key.
      /// </summary>
      private CtorBook _CtorBook;

      private TabControlHelper _TabControlHelper;
      /// <summary>
      /// Owns the extensions: entries are disposed on removal and when the book is disposed, after
      /// which the field is set to null.
      /// </summary>
      private Dictionary<WinFormBookArgs, IExtension> _XODictionary = new Dictionary<WinFormBookArgs, IExtension>();
      private bool _Disposed = false;
      private bool _SaveBookOnDeActivating = true;
      //-----------------------------------------------------------------
      //
      // Property
      //
      //-----------------------------------------------------------------
      protected ILibrarian Librarian
      {
         get
         {
            // The Owner value is read before the using block disposes the message and clears it.
            using (AppMsgBookOwnerLibrarian msg = new AppMsgBookOwnerLibrarian(this))
            {
               AppMsgDirektor.App.DistributeThisMsg(msg);
               return msg.Owner;
            }
         }
      }
      private CYRIVOSession _Session;
      protected CYRIVOSession Session
      {
         get
         {
            // Created on first use through the virtual CreateSession, so a subclass can supply its
            // own session type.
            if (_Session == null)
               _Session = CreateSession();
            return _Session;
         }
      }
      protected virtual CYRIVOSession CreateSession()
      {
         return new CYRIVOSession();
      }
      //-----------------------------------------------------------------
      //
      // Interface
      //
      //-----------------------------------------------------------------
      /// <summary>
      /// Gibt alle vom User benutzbaren Extensions des aktuellen books als ResultSet
      /// zurück.
      /// </summary>
      /// <returns>alle vom User benutzbare Extensions des aktuellen books</returns>
      protected List<IXOInfo> GetUserXO()
      {
         // The name of the interface type supplied by the subclass selects which extensions are
         // listed.
         return XOSelector.XO.GetUserXO("Book", GetUserXOInterface().Name);
      }
      protected abstract Type GetUserXOInterface();
      protected IExtension ActiveExtension
      {
         get
         {
            // Null when there are no pages, or when no page has been activated yet.
            if (Count == 0)
               return null;
            else
            {
               WinFormBookArgs key = _TabControlHelper.GetActiveWinFormBookArgs();
               if (key == null)
                  return null;
               else
                  return GetExtension(key);
            }
         }
      }
      public int Count
      {
         get { return _TabControlHelper.Count; }
      }
      protected IExtension GetExtension(int index)
      {
         return GetExtension(this[index]);
      }
      protected bool Contains(IExtension xo)
      {
         // Compares against every value, so it takes longer as the book grows.
         return _XODictionary.ContainsValue(xo);
      }
      protected IExtension GetExtension(WinFormBookArgs key)
      {
         IExtension xo;
         // Returns null instead of throwing when the key is unknown.
         _XODictionary.TryGetValue(key, out xo);
         return xo;
      }
      protected WinFormBookArgs GetKey(IExtension xo)
      {
         // Reference comparison; returns null when the extension does not belong to this book.
         foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
         {
            if (kvp.Value == xo)
               return kvp.Key;
         }
         return null;
      }
      protected int GetIndex(IExtension xo)
      {
         // Walks the pages in tab order and returns -1 when no page holds the extension.
         for (int i = 0; i < Count; i++)
         {
            if (GetExtension(i).Equals(xo))
               return i;
         }

         return -1;
      }
      protected int ActiveIndex
      {
         get
         {
            IExtension xo = ActiveExtension;

            if (xo == null)
               return -1;
            else
               return GetIndex(xo);
         }
      }
      protected WinFormBookArgs this[int index]
      {
         get { return _TabControlHelper[index]; }
      }
      protected bool ActivateExtension(int index)
      {
         return ActivateExtension(this[index]);
      }
      protected bool ActivateExtension(WinFormBookArgs key)
      {

         // Returns true when the key was activated or was already active, and false when the
         // current extension refused to let go.
         if (GetExtension(key) == null)
            throw new WinFormBookException(
               "Extension nicht vorhanden: " + key);
         bool cancel;
         // With cancel set, deactivated is true only in the already-active case.
         bool deactivated = fDeactivateActiveExtension(key, out cancel);
         if (cancel)
            return deactivated;

         fLoadAndActivateExtension(key);
        
         return true;
      }
      /// <summary>
      /// Checks run in order: the same key, the extension's veto, then a save when
      /// SaveOnDeActivating is set; only when all pass are DeActivating and the hook called. The
      /// return value is true only for the already-active case.
      /// </summary>
      internal bool fDeactivateActiveExtension(WinFormBookArgs keyToGo, out bool cancel)
      {
         // cancel = true  --> Aufrufer soll sofort zurückkehren
         //        = false --> Aufrufer soll die Aktivierung vornehmen.
         cancel = false;
         IExtension xo = ActiveExtension;
         if (xo != null)
         {
            WinFormBookArgs key = GetKey(xo);
            if (keyToGo != null && keyToGo.Equals(key))
            {
               cancel = true;
               return true; // bereits aktiviert
            }

            if (xo.CancelDeActivate())
            {
               cancel = true;
               return false;
            }

            if (xo.SaveOnDeActivating)
            {
               if (!xo.Save())
               {
                  cancel = true;
                  return false;
               }
            }

            xo.DeActivating();
            OnExtensionDeActivated(key);
         }
         return false;
      }
      internal void fLoadAndActivateExtension(WinFormBookArgs key)
      {
         // An unknown key throws before anything is loaded.
         IExtension xo = GetExtension(key);
         if (xo == null)
            throw new WinFormBookException(
               "Extension nicht vorhanden: " + key);

         // Data is loaded before Activating; the activating hook runs before the tab is selected,
         // the activated hook after.
         xo.LoadDataSource();
         xo.Activating();
         OnExtensionActivating(key);

         _TabControlHelper.ActivateTabPage(key);
         OnExtensionActivated(key);
      }
      protected void AddExtension(WinFormBookArgs args)
      {
         // Passing Count as the index appends the page at the end.
         pCreateExtension(args, Count);
      }
      protected void InsertExtension(WinFormBookArgs args, int index)
      {
         pCreateExtension(args, index);
      }
      private void pCreateExtension(WinFormBookArgs args, int index)
      {

         // A key can exist only once; a duplicate throws before the factory is called.
         if (GetExtension(args) != null)
            throw new WinFormBookException(
               "Extension bereits vorhanden: " + args);

         IExtension xo = app.Factory.App.NewXO(args.XOTypeName, args.CtorXPO, _CtorBook);

         // The dictionary entry is added before the page so the extension can be found as soon as
         // the page exists.
         _XODictionary.Add(args, xo);

         _TabControlHelper.CreateTabPage(xo, args, index);
      }

      protected bool RemoveExtension(int index)
      {
         return RemoveExtension(this[index]);
      }
      internal bool fRemoveExtension(WinFormBookArgs key)
      {
         return RemoveExtension(key);
      }
      protected bool RemoveExtension(WinFormBookArgs key)
      {
         IExtension xo = GetExtension(key);

         // Worked out before removal, because afterwards ActiveExtension no longer finds the
         // extension.
         bool IsActiveXO = xo == ActiveExtension;

         // On a veto nothing is removed and false is returned.
         if (xo.CancelClose())
            return false;

         // The page is removed, then the hook runs and the extension is disposed; only after that
         // is a neighbouring page selected. Example: removing the active third of three pages
         // returns 2, and ActivateNextTabPage selects index 1.
         int index = pRemoveExtension(key);

         OnExtensionRemoved(key);

         xo.Dispose();

         if (IsActiveXO)
            _TabControlHelper.ActivateNextTabPage(index);
         return true;
      }
      private int pRemoveExtension(WinFormBookArgs key)
      {
         // The dictionary entry goes first, then the page; RemoveTabPage returns the previously
         // selected index.
         _XODictionary.Remove(key);

         return _TabControlHelper.RemoveTabPage(key);
      }
      protected virtual void OnExtensionDeActivated(WinFormBookArgs key)
      {
      }
      protected virtual void OnExtensionActivated(WinFormBookArgs key)
      {
      }
      protected virtual void OnExtensionActivating(WinFormBookArgs key)
      {
      }
      protected virtual void OnExtensionRemoved(WinFormBookArgs key)
      {
      }
      //-----------------------------------------------------------------
      //
      // Interface-Methoden von CYRIVOBook
      //
      //-----------------------------------------------------------------
      #region IWinFormBook members
      void IWinFormBook.Activate()
      {
         OnBookActivating();
      }
      void IWinFormBook.Closed()
      {
         OnBookClosed();
      }
      bool IWinFormBook.Visible
      {
         get { return Visible; }
      }
      int IWinFormBook.OID
      {
         get { return _CtorBook.OID; }
      }
      protected virtual void OnBookClosed()
      {
      }
      protected virtual void OnBookActivating()
      {
      }

      internal void fOnBookCloseButton()
      {
         OnBookCloseButton();
      }
      protected virtual void OnBookCloseButton()
      {
      }
      #endregion
      //-----------------------------------------------------------------
      //
      // Interface-Methoden von CYRIVOWinXO
      //
      #region IWinFormBook members
      //-----------------------------------------------------------------
      public bool Save()
      {
         // The session is saved first; extensions then save in dictionary order, and the first
         // failure stops the loop so later ones are not saved.
         Session.Save();
         foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
         {
            if (!kvp.Value.Save())
               return false;
         }
         return true;
      }
      public bool CancelDeActivate()
      {
         // Any single extension's veto or an invalid session blocks deactivating the whole book.
         foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
         {
            if (kvp.Value.CancelDeActivate())
               return true;
         }
         if (!Session.IsValid)
            return true;
         return false;
      }
      public bool CancelClose()
      {
         // The active extension is asked first, and the loop skips it so it is not asked twice.
         IExtension activeXO = ActiveExtension;
         if (activeXO != null && activeXO.CancelClose())
            return true;

         foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
         {
            if (!kvp.Value.Equals(activeXO) && kvp.Value.CancelClose())
               return true;
         }
         if (!Session.IsValid)
            return true;
         return false;
      }

      ValidationErrorInfoList IWinFormBook.ErrorInfoList
      {
         get
         {
            // Each extension's errors are merged into the list returned by the session.
            ValidationErrorInfoList errinfolist = Session.ErrorInfoList;

            foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
               errinfolist.Merge(kvp.Value.ErrorInfoList);

            return errinfolist;
         }
      }
      #endregion
      //-----------------------------------------------------------------
      //
      // Properties 
      //
      #region TabControl's Properties
      //-----------------------------------------------------------------
      protected bool SaveBookOnDeActivating
      {
         get { return _SaveBookOnDeActivating; }
         set { _SaveBookOnDeActivating = value; }
      }
      protected bool ShowCloseButton
      {
         get
         {
            // Only InAllTabPageHeaders counts as shown; the setter maps false to Default.
            return
            _TabControlHelper.TabControl.ClosePageButtonShowMode == DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders;
         }
         set
         {
            _TabControlHelper.TabControl.ClosePageButtonShowMode =
               value == true ? DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders : DevExpress.XtraTab.ClosePageButtonShowMode.Default;
         }
      }
      protected string CloseButtonHint
      {
         get { return _TabControlHelper.CloseButtonHint; }
         set { _TabControlHelper.CloseButtonHint = value; }
      }
      protected bool UseDefaultLookAndFeel
      {
         get { return _TabControlHelper.TabControl.LookAndFeel.UseDefaultLookAndFeel; }
         set { _TabControlHelper.TabControl.LookAndFeel.UseDefaultLookAndFeel = value; }
      }
      [DefaultValue(DevExpress.XtraTab.TabHeaderLocation.Top)]
      protected DevExpress.XtraTab.TabHeaderLocation TabHeaderLocation
      {
         get { return _TabControlHelper.TabHeaderLocation; }
         set { _TabControlHelper.TabHeaderLocation = value; }
      }
      [DefaultValue(DevExpress.XtraTab.TabOrientation.Default)]
      protected DevExpress.XtraTab.TabOrientation TabHeaderOrientation
      {
         get { return _TabControlHelper.TabHeaderOrientation; }
         set { _TabControlHelper.TabHeaderOrientation = value; }
      }
      [DefaultValue(0)]
      protected int MaxTabPageHeaderWidth
      {
         get { return _TabControlHelper.MaxTabPageHeaderWidth; }
         set { _TabControlHelper.MaxTabPageHeaderWidth = value; }
      }
      [DefaultValue(0)]
      protected int TabPageHeaderContentMarginsTopBottom
      {
         get { return _TabControlHelper.TabPageHeaderContentMarginsTopBottom; }
         set { _TabControlHelper.TabPageHeaderContentMarginsTopBottom = value; }
      }
      [DefaultValue(DevExpress.XtraTab.TabPageImagePosition.Near)]
      protected DevExpress.XtraTab.TabPageImagePosition TabHeaderImagePosition
      {
         get { return _TabControlHelper.PageImagePosition; }
         set { _TabControlHelper.PageImagePosition = value; }
      }


      #endregion
      //-----------------------------------------------------------------
      //
      // Message
      //
      //-----------------------------------------------------------------
      public virtual Abonnements MsgSubscription
      {
         get
         {
            // A new set is built on every read.
            Abonnements abos = new Abonnements();

            // The session request is keyed by _CtorBook.ToString(), matched against
            // AppMsgGetBookSession.Signation.
            abos.AddAbonnement(
               new Abonnement(_CtorBook.ToString(), typeof(AppMsgGetBookSession),
                              new AppMsgForYou<AppMsgGetBookSession>(pMsgForMe)));
            // Registered without a key; pMsgForMe ignores extensions that this book does not hold.
            abos.AddAbonnement(
               new Abonnement(typeof(AppMsgBookActivateThisXO),
                              new AppMsgForYou<AppMsgBookActivateThisXO>(pMsgForMe)));
            return abos;
         }
      }
      private void pMsgForMe(AppMsgGetBookSession msg)
      {
         // Answering creates the session if none exists yet.
         msg.Session = Session;
      }
      private void pMsgForMe(AppMsgBookActivateThisXO msg)
      {
         WinFormBookArgs args = GetKey(msg.XO);
         // Runs the full deactivate/activate sequence, so the current extension can still refuse.
         if (args != null)
            ActivateExtension(args);
      }
      //-----------------------------------------------------------------
      //
      // Disposing
      //
      //-----------------------------------------------------------------
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         pDispose(disposing);
         base.Dispose(disposing);
      }
      private void pDispose(bool disposing)
      {
         // _Disposed makes teardown run only once, however often Dispose is called.
         if (!_Disposed)
         {
            try
            {
               // Unsubscribed first so no message reaches the book while its parts are being
               // released.
               AppMsgDirektor.App.UnSubscribeThis(this);
               pReleaseBook();
               Controls.Clear();
               if (_TabControlHelper != null)
                  _TabControlHelper.Dispose();
               _TabControlHelper = null;

               if (_Session != null)
                  _Session.Dispose();
               _Session = null;

               _Disposed = true;
            }
            finally
            {
               base.Dispose(disposing);
            }
         }
      }
      private void pReleaseBook()
      {
         // Returns when the extensions were already released.
         if (_XODictionary == null)
            return;
         foreach (KeyValuePair<WinFormBookArgs, IExtension> kvp in _XODictionary)
         {
            kvp.Value.Dispose();
         }
         _XODictionary.Clear();
         _XODictionary = null;
      }
      //-----------------------------------------------------------------
      //
      // Initialize Components
      //
      //-----------------------------------------------------------------
      #region Component Designer generated code

      private System.ComponentModel.IContainer components;
      private WinFormBook()
      {
      }
      protected WinFormBook(CtorBook ctorBook)
      {
         _CtorBook = ctorBook;

         InitializeComponent();
         // At design time no tab control or helper is created, so members that go through
         // _TabControlHelper cannot be used there.
         if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            return;

         pCreateXtraTabControl();
      }
      private void pCreateXtraTabControl()
      {
         // The helper builds the tab control, which is then docked into this book.
         _TabControlHelper = new TabControlHelper(this);
         this.Controls.Add(_TabControlHelper.TabControl);
      }
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "WinFormBook";
         this.Size = new System.Drawing.Size(394, 267);
         this.ResumeLayout(false);
      }
      #endregion
   }
}
