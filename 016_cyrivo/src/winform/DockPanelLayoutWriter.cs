/*
 * Saves a DockManager's panel tree to an XML layout file. StoreAllDockPanels makes a fresh XML
 * writer, walks the root panels and then every panel of each auto-hide container, and recurses
 * into owned panels. It saves once, at the end.
 */
using DevExpress.XtraBars.Docking;
using cyrivo.fso;

namespace cyrivo.winform {
  internal sealed class DockPanelLayoutWriter {
    private DockManager _DockManager;
    private File _ConfigFile;
    private XMLDockPanelLayoutWriter _XMLDockPanelLayoutWriter;

    public DockPanelLayoutWriter(DockManager dockManager, File configFile) {
      _DockManager = dockManager;
      _ConfigFile = configFile;
    }

    public void StoreAllDockPanels() {
      _XMLDockPanelLayoutWriter = new XMLDockPanelLayoutWriter(_ConfigFile);
      pTraverseRootPanels();
      pTraverseAutoHideContainers();
      _XMLDockPanelLayoutWriter.Save();
    }

    private void pTraverseRootPanels() {
      for (int i = 0; i < _DockManager.RootPanels.Count; i++) {
        DockPanel rootPanel = _DockManager.RootPanels[i];
        _XMLDockPanelLayoutWriter.StoreRootPanel(rootPanel);
        pDecideBranchOrLeave(rootPanel);
      }
    }

    private void pTraverseAutoHideContainers() {
      for (int i = 0; i < _DockManager.AutoHideContainers.Count; i++) {
        AutoHideContainer autoHideContainer = _DockManager.AutoHideContainers[i];

        for (int j = 0; j < autoHideContainer.Count; j++) {
          DockPanel autoHideContainerPanel = autoHideContainer[j];
          _XMLDockPanelLayoutWriter.StoreAutoHideContainerPanel(autoHideContainer, autoHideContainerPanel);
          pDecideBranchOrLeave(autoHideContainerPanel);
        }
      }
    }

    /// <summary>
    /// A panel with child panels counts as a branch. Its own record and common properties are
    /// stored before its children, so each child's branch link follows its owner. Example: root R
    /// with children A and B gives StoreRootPanel R, StoreBranchPanel R and common R. Then come the
    /// link from A to R and A's leave records, then the same for B.
    /// </summary>
    private void pDecideBranchOrLeave(DockPanel debatablePanel) {
      if (debatablePanel.Count > 0) {
        pPerformBranchPanel(debatablePanel);
        pTraverseOwnedPanels(debatablePanel);
      } else {
        pPerformLeavePanel(debatablePanel);
      }
    }

    private void pTraverseOwnedPanels(DockPanel ownerPanel) {
      for (int i = 0; i < ownerPanel.Controls.Count; i++) {
        // Every control of a branch panel must be a DockPanel, because the cast throws otherwise.
        DockPanel ownedPanel = (DockPanel)ownerPanel.Controls[i];
        _XMLDockPanelLayoutWriter.StoreBranchLink(ownedPanel, ownerPanel);
        pDecideBranchOrLeave(ownedPanel);
      }
    }

    private void pPerformLeavePanel(DockPanel leavePanel) {
      _XMLDockPanelLayoutWriter.StoreLeavePanel(leavePanel);
      _XMLDockPanelLayoutWriter.StoreCommonPanelProperties(leavePanel);
      _XMLDockPanelLayoutWriter.StoreLeavePanelProperties(leavePanel);
    }

    private void pPerformBranchPanel(DockPanel branchPanel) {
      _XMLDockPanelLayoutWriter.StoreBranchPanel(branchPanel);
      _XMLDockPanelLayoutWriter.StoreCommonPanelProperties(branchPanel);
    }
  }
}
