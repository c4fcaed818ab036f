/*
 * Serves as the base for side bars that keep one set of docked extension panels per owning book,
 * identified by its OID. On first activation it restores the form's dock layout from a per-user
 * XML file and creates one SideBarPanelHelper per user XO type. It then removes restored XO panels
 * that no helper uses. Each book's extensions are created, loaded and cached in _XOGroups on its
 * first activation, then made visible on every activation. When the last group closes, the layout
 * is saved and all helpers and dock panels are discarded, so the next activation rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.fso;
using cyrivo.xo;

namespace cyrivo.winform
{
    public abstract class SideBarBase : ISideBar, ISideBarChannel, IDisposable
    {
        protected SideBarBase()
        {
        }

        #region IDisposable Member

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed
        {
            get
            {
                return _Disposed;
            }
        }
        private bool _Disposed;

        /// <summary>
        /// Runs only once; the layout is stored before helpers are disposed, and the flag is set in
        /// finally so a failing step still marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }
            try
            {
                pStoreLayout();
                pDisposePanelTypes();
                _PanelTypes.Clear();
                _XOGroups.Clear();
                _ActiveGroup = null;
                _DockManager = null;
            }
            finally
            {
                _Disposed = true;
            }
        }

        private void pDisposePanelTypes()
        {
            foreach (var item in _PanelTypes.Values)
            {
                item.Dispose();
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Asks the XO selector for the user's entries under the "SideBar" key and the name of the
        /// interface type supplied by the subclass.
        /// </summary>
        protected virtual List<IXOInfo> GetUserXO()
        {
            return XOSelector.XO.GetUserXO("SideBar", GetUserXOInterface().Name);
        }

        private void pRestoreOrCreatePanelTypes(CtorBook owner)
        {
            // A non-empty set means helpers already exist from an earlier activation, so layout
            // restore and helper creation run only on the first activation or after the last group
            // has closed.
            if (_PanelTypes.Count > 0)
            {
                return;
            }

            // Restoring comes first because the cleanup step below removes restored panels with an
            // XO name that no helper's DockPanel refers to.
            pRestoreLayoutFromXml();

            foreach (IXOInfo info in GetUserXO())
            {
                SideBarPanelHelper helper = new SideBarPanelHelper(_DockManager, info.Type.Name, owner);
                // Dictionary.Add throws ArgumentException if two user XO entries share a type
                // name.
                _PanelTypes.Add(info.Type.Name, helper);
            }
            pRemoveAllUnNeededLayoutPanels();
        }

        private void pRemoveAllUnNeededLayoutPanels()
        {
            List<DockPanel> toBeRemoved = new List<DockPanel>();
            // Panels are collected first and removed afterwards so the Panels collection is not
            // changed during the loop.
            foreach (DockPanel dockPanel in _DockManager.Panels)
            {
                // Only panels whose name resolves to an XO type are candidates; any other panel
                // stays even if no helper uses it.
                if (!pIsUsedPanel(dockPanel) && pIsXO(dockPanel.Name))
                    toBeRemoved.Add(dockPanel);
            }
            toBeRemoved.ForEach(delegate(DockPanel myDockPanel) { _DockManager.RemovePanel(myDockPanel); });
        }

        private bool pIsUsedPanel(DockPanel dockPanel)
        {
            foreach (var helper in _PanelTypes.Values)
            {
                if (helper.DockPanel == dockPanel)
                {
                    return true;
                }
            }
            return false;
        }

        private bool pIsXO(string panelName)
        {
            return Factory.App.XOType(panelName) != null;
        }

        private void pRestoreLayoutFromXml()
        {
            CYRIVORibbonForm form = Form;
            if (form != null)
            {
                form.RestoreLayoutFromXml(GetLayoutConfigXmlFile());
            }
        }

        protected virtual File GetLayoutConfigXmlFile()
        {
            // The file is named after the concrete form type, e.g. a form class MainForm gives
            // MainForm.xml in the user folder; Form must not be null here.
            return UserConfiguration.User.UserFolder.File(Form.GetType().Name + ".xml");
        }

        #endregion

        #region Fields & Properties

        internal DockManager DockManager
        {
            get
            {
                return _DockManager;
            }
            set
            {
                _DockManager = value;
            }
        }
        private DockManager _DockManager;

        protected CYRIVORibbonForm Form
        {
            get
            {
                // Returns null while no dock manager or host control is set; otherwise it walks up
                // from the dock manager's host control to its form.
                if (_DockManager == null || _DockManager.Form == null)
                {
                    return null;
                }
                return _DockManager.Form.FindForm() as CYRIVORibbonForm;
            }
        }

        internal List<IExtension> ActiveGroup
        {
            get
            {
                return _ActiveGroup;
            }
        }
        private List<IExtension> _ActiveGroup;

        #endregion

        #region Group

        private List<IExtension> pGetExtensionGroup(int oid)
        {
            List<IExtension> extensions;
            // TryGetValue leaves the list null for an unknown OID, which ActivateGroup treats as
            // not yet loaded.
            _XOGroups.TryGetValue(oid, out extensions);
            return extensions;
        }
        private Dictionary<int, List<IExtension>> _XOGroups = new Dictionary<int, List<IExtension>>();


        void ISideBarChannel.ActivateGroup(CtorBook owner)
        {
            pRestoreOrCreatePanelTypes(owner);

            if (pGetExtensionGroup(owner.OID) == null)
            {
                pLoadGroup(owner.OID);
            }
            pShowAllExtensionByGroup(owner.OID);
        }

        private Dictionary<string, SideBarPanelHelper> _PanelTypes = new Dictionary<string, SideBarPanelHelper>();
        private void pLoadGroup(int oid)
        {
            // Add throws if the OID is already present, so this is only called after ActivateGroup
            // has found the group missing.
            _XOGroups.Add(oid, pCreateAndLoadAllExtensionByGroup(oid));
        }

        private List<IExtension> pCreateAndLoadAllExtensionByGroup(int oid)
        {
            List<IExtension> list = new List<IExtension>();
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                // Each helper contributes one extension for this OID, and its data source is
                // loaded right away.
                IExtension extension = item.CreateExtension(oid);
                extension.LoadDataSource();
                list.Add(extension);
            }
            return list;
        }

        private void pShowAllExtensionByGroup(int oid)
        {
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                item.MakeExtensionVisible(oid);
            }
        }

        /// <summary>
        /// Stops at the first helper that cancels, so later helpers are not asked; true means the
        /// deactivation should be cancelled.
        /// </summary>
        bool ISideBarChannel.CancelDeActivateGroup(int oid)
        {
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                if (item.CancelDeActivateExtension(oid))
                {
                    return true;
                }
            }
            return false;
        }

        bool ISideBarChannel.CancelCloseGroup(int oid)
        {
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                if (item.CancelCloseExtension(oid))
                {
                    return true;
                }
            }
            return false;
        }

        void ISideBarChannel.CloseGroup(int oid)
        {
            pUnLoadAllExtensionByGroup(oid);
            pReOrganizeXOGroupAndLayout(oid);
        }

        private void pUnLoadAllExtensionByGroup(int oid)
        {
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                // Every helper unloads its extension for this OID before the group entry is
                // removed.
                item.UnLoadExtensionByOid(oid);
            }
        }

        private void pReOrganizeXOGroupAndLayout(int oid)
        {
            _XOGroups.Remove(oid);
            // Teardown happens only when the last open group closes; storing must precede dropping
            // the helpers, because pStoreLayout skips when _PanelTypes is empty.
            if (_XOGroups.Count == 0)
            {
                pStoreLayout();
                pDestroyAllPanelTypes();
                pDestroyAllPanels();
            }
        }

        private void pStoreLayout()
        {
            try
            {
                if (_PanelTypes.Count == 0)
                {
                    return;
                }
                // Any exception, including one from a null Form, is swallowed, so storing the
                // layout never interrupts closing or disposal.
                Form.StoreLayoutToXml(UserConfiguration.User.UserFolder.File(Form.GetType().Name + ".xml"));
            }
            catch (Exception)
            {
                //ignore
            }
        }

        private void pDestroyAllPanelTypes()
        {
            // A fresh empty dictionary makes the next ActivateGroup see a count of zero, so it
            // restores the layout and recreates the helpers.
            _PanelTypes = new Dictionary<string, SideBarPanelHelper>();
        }

        private void pDestroyAllPanels()
        {
            // Removes index 0 repeatedly until the collection is empty, instead of enumerating a
            // collection that is being changed.
            while (DockManager.Panels.Count > 0)
            {
                DockManager.RemovePanel(DockManager.Panels[0]);
            }
        }

        bool ISideBarChannel.SaveGroup(int oid)
        {
            foreach (SideBarPanelHelper item in _PanelTypes.Values)
            {
                // Stops at the first helper whose save fails and returns false; later helpers are
                // not saved.
                if(!item.Save(oid))
                    return false;
            }
            return true;
        }

        protected abstract Type GetUserXOInterface();

        #endregion

    }
}
