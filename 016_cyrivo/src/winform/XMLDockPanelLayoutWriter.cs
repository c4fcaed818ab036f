/*
 * Writes a DevExpress dock panel layout into an XML configuration in the form
 * XMLDockPanelLayoutReader reads back. The constructor deletes any existing file, so each run
 * starts from an empty configuration. Callers register panels into the RootPanels, BranchPanels,
 * LeavePanels, BranchLinks and AutoHideContainer_<side> sections, and store each panel's
 * properties into a section named "ID" plus its GUID. Save then writes everything at once.
 * Sections are created on first use by pGetSectionByKey.
 */
using DevExpress.XtraBars.Docking;
using System.Drawing;
using System.Windows.Forms;
using cyrivo.fso;
using cyrivo.fso.xml;
using cyrivo.helper;

namespace cyrivo.winform
{
    class XMLDockPanelLayoutWriter
    {
        #region fields
        private File _ConfigFile;
        private XMLConfiguration _DockPanelLayout;
        #endregion fields

        #region constructor
        public XMLDockPanelLayoutWriter(File configFile)
        {
            // The file must be set before pLoadXMLConfiguration, which deletes it if present.
            _ConfigFile = configFile;
            pLoadXMLConfiguration();
        }

        private void pLoadXMLConfiguration()
        {
            if (_DockPanelLayout != null) return;
            // wenn diese Datei besteht wird sie gelöscht, somit ergibt sich immer die aktuelle Struktur
            if (_ConfigFile.Exists) _ConfigFile.Delete();
          
            try
            {
                 // Unlike the reader, no LoadFile call follows, so the configuration starts with
                 // no sections.
                 _DockPanelLayout = new XMLConfiguration(_ConfigFile);
            }
            catch (XMLConfigurationException e)
            {
                // Wraps the configuration error so callers only handle DockPanelLayOutException.
                throw new DockPanelLayOutException(e.Message);
            }
        }

        #endregion constructor

        #region Proeprties

        /// <summary>
        ///  prüft ob die XMLConfigurationsdatei existiert
        /// </summary>
        public bool XMLLayoutFileExists
        {
            get
            {
                // Right after construction this is false, because an existing file was deleted.
                return _ConfigFile.Exists;
            }
        }
        #endregion Properties

        #region Store Panels
        /// <summary>
        /// nötigen Dockpanel in die entsprechende Section eintragen 
        /// </summary>
        public void StoreRootPanel( DockPanel rootPanel)
        {
            // The key is "ID" plus the panel GUID and the value is its Name; the reader uses the
            // key for the ID and the value for both Name and Text.
            pGetSectionByKey("RootPanels").Settings.Add(pGetXmlKeyForPanel(rootPanel), rootPanel.Name);
        }
        /// <summary>
        /// nötigen Dockpanel in die entsprechende Section eintragen 
        /// </summary>
        public void StoreBranchPanel(DockPanel branchPanel)
        {
            pGetSectionByKey("BranchPanels").Settings.Add(pGetXmlKeyForPanel(branchPanel), branchPanel.Name);
        }
        /// <summary>
        /// Hier wird die unmittelbare aller Child Panels of BranchPanels gesucht und eingetragen
        /// </summary>
        public void StoreBranchLink(DockPanel branchPanel, DockPanel parentPanel)
        {
            // The key names the child panel, while the value is the parent's bare GUID without the
            // "ID" prefix, because the reader parses it directly with new Guid.
            pGetSectionByKey("BranchLinks").Settings.Add(pGetXmlKeyForPanel(branchPanel), parentPanel.ID.ToString());
        }
        /// <summary>
        /// nötigen Dockpanel in die entsprechende Section eintragen 
        /// </summary>
        public void StoreLeavePanel(DockPanel leavePanel)
        {
            pGetSectionByKey("LeavePanels").Settings.Add(pGetXmlKeyForPanel(leavePanel), leavePanel.Name);
        }
        /// <summary>
        /// nötigen Dockpanel in die entsprechende Section eintragen dabei gibb es vier die nach dem Dock Style benannt sind
        /// </summary>
        public void StoreAutoHideContainerPanel(AutoHideContainer myAHC, DockPanel myAutoHidePanel)
        {
            // The section name comes from the container's Dock, e.g. Left gives
            // "AutoHideContainer_Left", which is one of the four names the reader checks.
            pGetSectionByKey("AutoHideContainer_"+myAHC.Dock.ToString()).Settings.Add(pGetXmlKeyForPanel(myAutoHidePanel), myAutoHidePanel.Name);
        }

        #endregion Store Panels


        #region Store PanelProperties
        public void StoreCommonPanelProperties(DockPanel panel)
        {
            // Every key written here is read back by the reader's pReStoreCommonPanelProperties,
            // so renaming one requires the same change there.
            Section section = pGetSectionByPanel(panel);
            section.Settings.Add("ID", panel.ID.ToString());
            section.Settings.Add("Dock", panel.Dock.ToString());
            section.Settings.Add("Visibility", panel.Visibility.ToString());
            // Booleans are stored as integer text through Numeric.ConvertToInt32, which the reader
            // converts back with Numeric.ConvertToBool.
            section.Settings.Add("FloatVertical", Numeric.ConvertToInt32(panel.FloatVertical).ToString());
            section.Settings.Add("Tabbed", Numeric.ConvertToInt32(panel.Tabbed).ToString());
            // The text "null" marks a missing ActiveChild, and the reader tests for that exact
            // text before parsing a GUID.
            if(panel.ActiveChild!=null)
            {
                section.Settings.Add("ActiveChild", panel.ActiveChild.ID.ToString());
            }
            else
            { section.Settings.Add("ActiveChild", "null"); }
            section.Settings.Add("Location_X", panel.Location.X.ToString());
            section.Settings.Add("Location_Y", panel.Location.Y.ToString());
            section.Settings.Add("Size_Width", panel.Size.Width.ToString());
            section.Settings.Add("Size_Height", panel.Size.Height.ToString());
            section.Settings.Add("Margin_All", panel.Margin.All.ToString());

            section.Settings.Add("FloatLocation_X", panel.FloatLocation.X.ToString());
            section.Settings.Add("FloatLocation_Y", panel.FloatLocation.Y.ToString());

            section.Settings.Add("FloatSize_Width", panel.FloatSize.Width.ToString());
            section.Settings.Add("FloatSize_Height", panel.FloatSize.Height.ToString());

            section.Settings.Add("OriginalSize_Width", panel.OriginalSize.Width.ToString());
            section.Settings.Add("OriginalSize_Height", panel.OriginalSize.Height.ToString());
            
            section.Settings.Add("SavedDock", panel.SavedDock.ToString());
            section.Settings.Add("SavedIndex", panel.SavedIndex.ToString());
            // The same "null" text convention is used for SavedParent.
            if (panel.SavedParent != null)
            {
                section.Settings.Add("SavedParent", panel.SavedParent.ID.ToString());
            }
            else
            {
                section.Settings.Add("SavedParent", "null");
            }
        }
        public void StoreLeavePanelProperties(DockPanel panel)
        {
            Section section = pGetSectionByPanel(panel);
           
            // Controls[0] is taken as the panel's content container, so the panel needs at least
            // one child control or this throws ArgumentOutOfRangeException; the reader rebuilds a
            // ControlContainer from these values.
            section.Settings.Add("Container_Location_X", panel.Controls[0].Location.X.ToString()); 
            section.Settings.Add("Container_Location_Y", panel.Controls[0].Location.Y.ToString());

            section.Settings.Add("Container_Size_Width", panel.Controls[0].Size.Width.ToString());
            section.Settings.Add("Container_Size_Height", panel.Controls[0].Size.Height.ToString());
            section.Settings.Add("Container_Margin_All", panel.Controls[0].Margin.All.ToString());
            section.Settings.Add("Container_TabIndex", panel.Controls[0].TabIndex.ToString());

        }

        #endregion StorePanelProperties

        #region Write the File
        internal void Save()
        {
            // Nothing reaches the file until this call, which writes all sections gathered by the
            // Store methods.
            _DockPanelLayout.SaveFile();
        }
        #endregion Write the File

        #region get Sections and key helper
        private Section pGetSectionByPanel(DockPanel panel)
        {
            return pGetSectionByKey("ID" + panel.ID.ToString());
        }
        private Section pGetSectionByKey(string sectionKey)
        {
            // A section is created the first time any Store method names it, so sections appear
            // only for data actually stored.
            if (!_DockPanelLayout.Sections.ContainsKey(sectionKey))
            {
                return _DockPanelLayout.Sections.Add(sectionKey);
            }
            return _DockPanelLayout.Sections[sectionKey];
        }

        private string pGetXmlKeyForPanel(DockPanel panel)
        {
            // Uses the same key format the reader's pGetIDfromXmlKey strips by removing the first
            // two characters.
            return "ID" + panel.ID.ToString();
        }
        #endregion get Sections and key helper
  
    }
}
