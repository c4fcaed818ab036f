/*
 * Restores a saved dock layout from an XML layout file into a DockManager. The constructor builds
 * the XML reader, and LayoutFileExists tells whether a layout can be restored.
 * ReStoreAllDockPanels then rebuilds the panels and hosts them on the manager's form. Afterwards,
 * GetPanelByName finds restored panels by name through the reader's FindLeavePanel.
 */
using System;
using DevExpress.XtraBars.Docking;
using cyrivo.fso;

namespace cyrivo.winform {

  internal sealed class DockPanelLayoutReader {
    private XMLDockPanelLayoutReader _XMLSideBarLayoutReader;
    private DockManager _DockManager;

    /// <summary>
    /// A layout exception during setup is swallowed, leaving the reader null; such a layout
    /// counts as no layout file.
    /// </summary>
    public DockPanelLayoutReader(DockManager dockManager, File configFile) {
      try {
        _DockManager = dockManager;
        _XMLSideBarLayoutReader = new XMLDockPanelLayoutReader(configFile);
      } catch (DockPanelLayOutException) {
      }
    }

    public bool LayoutFileExists {
      get { return _XMLSideBarLayoutReader != null && _XMLSideBarLayoutReader.XmlFileExists; }
    }

    /// <summary>
    /// This needs a constructed reader, which LayoutFileExists reports. Load runs outside the try,
    /// so its exceptions reach the caller.
    /// </summary>
    public void ReStoreAllDockPanels() {
      _XMLSideBarLayoutReader.Load();
      try {
        // The update and init brackets batch the changes. The finally block always closes both,
        // even when a restore step fails and its exception is swallowed.
        _DockManager.BeginUpdate();
        ((System.ComponentModel.ISupportInitialize)(_DockManager)).BeginInit();
        if (_XMLSideBarLayoutReader.AutoHideContainers != null) {
          _DockManager.AutoHideContainers.AddRange(_XMLSideBarLayoutReader.AutoHideContainers);
        }
        if (_XMLSideBarLayoutReader.RootPanels != null) {
          _DockManager.RootPanels.AddRange(_XMLSideBarLayoutReader.RootPanels);
        }
        _XMLSideBarLayoutReader.ReStoreAllAutoHideContainers();
        _XMLSideBarLayoutReader.ReStoreAllRootPanels();
        if (_XMLSideBarLayoutReader.RootPanels != null) {
          foreach (DockPanel rootPanel in _XMLSideBarLayoutReader.RootPanels) {
            // Floating root panels are not added to the form's controls.
            if (rootPanel.Dock != DockingStyle.Float)
              _DockManager.Form.Controls.Add(rootPanel);
          }
        }
        if (_XMLSideBarLayoutReader.AutoHideContainers != null) {
          foreach (AutoHideContainer autoHidePanel in _XMLSideBarLayoutReader.AutoHideContainers) {
            _DockManager.Form.Controls.Add(autoHidePanel);
          }
        }
        _DockManager.ForceInitialize();
      } catch (Exception) {
      } finally {
        ((System.ComponentModel.ISupportInitialize)(_DockManager)).EndInit();
        _DockManager.EndUpdate();
      }
    }

    public DockPanel GetPanelByName(string name) {
      return _XMLSideBarLayoutReader.FindLeavePanel(name);
    }
  }
}
