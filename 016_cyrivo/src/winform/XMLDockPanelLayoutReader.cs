/*
 * Rebuilds a DevExpress dock panel layout from an XML configuration in the shape
 * XMLDockPanelLayoutWriter produces. The constructor loads the file once, and only if it exists.
 * Load then creates bare DockPanel objects for every BranchPanels and LeavePanels entry, taking
 * their IDs from the GUID in each "ID…" setting key. It resolves the RootPanels entries against
 * those objects and creates an AutoHideContainer for each AutoHideContainer_<side> section that
 * exists. ReStoreAllRootPanels and ReStoreAllAutoHideContainers then walk the panel tree, nesting
 * children through the BranchLinks section and copying each panel's properties from its own
 * "ID<guid>" section, so Load must run before either of them.
 */
using DevExpress.XtraBars.Docking;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using cyrivo.fso;
using cyrivo.fso.xml;
using cyrivo.helper;

namespace cyrivo.winform
{
    class XMLDockPanelLayoutReader
    {
        #region fields
        private cyrivo.fso.File _ConfigFile;
        private XMLConfiguration _SideBarLayout;
        /// <summary>
        /// Panels created by Load; pFindDockPanel searches _LeavePanels first and then this array,
        /// and every other panel reference resolves to an object held in one of these two arrays.
        /// </summary>
        private DockPanel[] _BranchPanels;
        private DockPanel[] _LeavePanels;
        /// <summary>
        /// Holds references to objects already in _BranchPanels or _LeavePanels, not new panels.
        /// </summary>
        private DockPanel[] _RootPanels;

        /// <summary>
        /// Holds only the side containers whose section exists, in Left, Top, Right, Bottom order,
        /// and stays null when no such section exists.
        /// </summary>
        private AutoHideContainer[] _AutoHideContainers;
        private AutoHideContainer _AutoHideContainerLeft;
        private AutoHideContainer _AutoHideContainerTop;
        private AutoHideContainer _AutoHideContainerRight;
        private AutoHideContainer _AutoHideContainerBottom;
        #endregion fields

        #region constructor
        public XMLDockPanelLayoutReader(File configFile)
        {
            // The file must be set before pLoadXMLConfiguration, which reads it through
            // XmlFileExists.
            _ConfigFile = configFile;
            pLoadXMLConfiguration();
        }

        private void pLoadXMLConfiguration()
        {
            // Returns early when the configuration is already loaded or the file is missing, in
            // which case _SideBarLayout stays null.
            if (_SideBarLayout != null) return;
            if (!XmlFileExists) return;
            try
            {
                _SideBarLayout = new XMLConfiguration(_ConfigFile);
                _SideBarLayout.LoadFile();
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
        public bool XmlFileExists
        {
            get
            {
                // Reads the file state each time, so the result can change after construction.
                return _ConfigFile.Exists;
            }
        }
        #endregion Properties

        public void Load()
        {
            // Panels must exist before containers and restore steps look them up by ID; this step
            // only creates objects and leaves their properties to the ReStore methods.
            pCreateAllPanels();
            pCreateAllAutoHideContainers();
        }

        #region Create Panels
        private void pCreateAllPanels()
        {
            // Branch and leaf panels are created first because root entries are resolved against
            // these two arrays; a root ID found in neither makes pFindDockPanel throw.
            pCreateAllPanels(ref _BranchPanels, "BranchPanels");
            pCreateAllPanels(ref _LeavePanels, "LeavePanels");

            if (!pSectionExist("RootPanels"))
            {
                _RootPanels = new DockPanel[0];
                return;
            } 
        
            // The array length equals the setting count, so j covers exactly every index.
            _RootPanels=new DockPanel[_SideBarLayout.Sections["RootPanels"].Settings.Count];
            
            int j=0;
            foreach(KeyValuePair<string,Setting> setting in _SideBarLayout.Sections["RootPanels"].Settings)
            {
                _RootPanels[j] = pFindDockPanel(pGetIDfromXmlKey(setting.Key));
                j++;
            }
            
        }

        /// <summary>
        /// erzeugt in der in der Section mit die nötigen DockPanel Objekte
        /// Wenn besteht diese Section nicht existiert wird ein leeres Array nodeBranchPanels erzeugt
        /// neben den Objekten werden nur die ID´s festegelgt denn diese Objekte werden in der Section direkt folgend mit allen anderen Eigenschaft per Funktion belegt.
        /// </summary>
        private void pCreateAllPanels(ref DockPanel[] panels, string section)
        {
            // A missing section yields an empty array, so later searches over it simply find
            // nothing instead of failing.
            if (!pSectionExist(section))
            {
                panels = new DockPanel[0];
                return;
            }

            panels = new DockPanel[_SideBarLayout.Sections[section].Settings.Count];
            int i = 0;
            foreach (KeyValuePair<string, Setting> setting in _SideBarLayout.Sections[section].Settings)
            {
                var p=new DockPanel();
                panels[i] = p;
                i++;
                // The setting value becomes both Name and Text, while the key (the text "ID"
                // followed by the GUID) supplies the ID used for every later lookup.
                p.Name=p.Text=setting.Value.Value;
                p.ID = pGetIDfromXmlKey(setting.Key);
            }  
        }
        public DockPanel[] RootPanels { get{return _RootPanels;} }
        /// <summary>
        /// Null rather than empty when no AutoHideContainer section exists.
        /// </summary>
        public AutoHideContainer[] AutoHideContainers { get { return _AutoHideContainers; } }

        private void pCreateAllAutoHideContainers()
        {
            // Counts the containers first so the array is sized exactly, then fills it in fixed
            // side order. Example: with only Left and Bottom sections, count is 2 and the array is
            // [Left, Bottom], with Bottom written at index 1.
            int count=0;
            _AutoHideContainerLeft = pCreateAutoHideContainer("AutoHideContainer_Left", DockStyle.Left);
            if (_AutoHideContainerLeft != null) count++;
            _AutoHideContainerTop = pCreateAutoHideContainer("AutoHideContainer_Top", DockStyle.Top);
            if (_AutoHideContainerTop != null) count++;
            _AutoHideContainerRight = pCreateAutoHideContainer("AutoHideContainer_Right", DockStyle.Right);
            if (_AutoHideContainerRight != null) count++;
            _AutoHideContainerBottom = pCreateAutoHideContainer("AutoHideContainer_Bottom", DockStyle.Bottom);
            if (_AutoHideContainerBottom != null) count++;
            
            if (count == 0) return;

            _AutoHideContainers = new AutoHideContainer[count];
            count = 0;
            if (_AutoHideContainerLeft != null) { _AutoHideContainers[count] = _AutoHideContainerLeft; count++; }
            if (_AutoHideContainerTop != null) { _AutoHideContainers[count] = _AutoHideContainerTop; count++; }
            if (_AutoHideContainerRight != null) { _AutoHideContainers[count] = _AutoHideContainerRight; count++; }
            if (_AutoHideContainerBottom != null) {  _AutoHideContainers[count] = _AutoHideContainerBottom; }
        }

        private AutoHideContainer pCreateAutoHideContainer(string keyAutoHideContainer, DockStyle dock)
        {
            if (pSectionExist(keyAutoHideContainer)) 
            {
                // The DockStyle stored in Tag is later used to rebuild the section name and to set
                // Dock.
                return new AutoHideContainer() { Tag = dock };
            }
            return null;
        }

        #endregion Create Panels

        #region ReStore Panels

        public void ReStoreAllAutoHideContainers()
        {
            // Each side whose section was missing is null and gets skipped inside the call.
            pReStoreAutoHideContainer(_AutoHideContainerLeft);
            pReStoreAutoHideContainer(_AutoHideContainerTop);
            pReStoreAutoHideContainer(_AutoHideContainerRight);
            pReStoreAutoHideContainer(_AutoHideContainerBottom);
        }

        private void pReStoreAutoHideContainer(AutoHideContainer ahc)
        {
            if (ahc == null) return;
            // The section name is rebuilt from the Tag, e.g. DockStyle.Left gives
            // "AutoHideContainer_Left", which matches the writer's key built from Dock.ToString().
            // Each panel is added to the container before its own properties and children are
            // restored.
            foreach (KeyValuePair<string, Setting> setting in _SideBarLayout.Sections["AutoHideContainer_" + ahc.Tag.ToString()].Settings)
            {
                DockPanel panel = pFindDockPanel(pGetIDfromXmlKey(setting.Key));
                ahc.Controls.Add(panel);

                if (pIsBranch(panel))
                {
                    pReStoreBranchPanel(panel);
                }
                else
                {
                    pReStoreLeavePanel(panel);
                }

            }
            // Dock and Name are set only after all panels are added; for Left the name becomes
            // "hideContainerLeft".
            ahc.Dock = (DockStyle)ahc.Tag;
            ahc.Name = "hideContainer"+ ahc.Tag.ToString();
        }

        public void ReStoreAllRootPanels()
        {
            // Each root starts a depth-first restore of its subtree; whether a panel is a branch
            // is decided solely by its key appearing in the BranchPanels section.
            for (int i=0;i<_RootPanels.Length;i++)
            {
                DockPanel panel = _RootPanels[i];
                if (pIsBranch(panel))
                {
                    pReStoreBranchPanel(panel);
                }
                else
                {
                    pReStoreLeavePanel(panel);
                }
            }    
        }

        private bool pIsBranch(DockPanel panel)
        { 
            // Without a BranchPanels section every panel is treated as a leaf.
            if(!pSectionExist("BranchPanels")) return false;
            return (_SideBarLayout.Sections["BranchPanels"].Settings.ContainsKey(pGetXmlKeyForPanel(panel)));
        }
        private bool pSectionExist(string section)
        { 
            return _SideBarLayout.Sections.ContainsKey(section);
        }


        private void pReStoreBranchPanel(DockPanel branchPanel)
        {
            // ActiveChild is resolved from the stored GUID before the children are attached, and
            // the text "null" leaves it unset.
            branchPanel.ActiveChild = pGetActiveChild(branchPanel);
            pReStoreCommonPanelProperties(branchPanel);
            List<DockPanel> branchLinks = pFindBranchLinks(branchPanel);
            // All children are added to this panel's Controls before any child is restored, so
            // each child already has its parent when its own properties are applied.
            foreach (DockPanel link in branchLinks)
            {
                branchPanel.Controls.Add(link);
            }
            foreach (DockPanel link in branchLinks)
            {
                if (pIsBranch(link))
                {
                    pReStoreBranchPanel(link);
                }
                else
                {
                    pReStoreLeavePanel(link);
                }
            }
        }



        private void pReStoreLeavePanel(DockPanel leavePanel)
        {
            // The ControlContainer is added before the common properties are applied, and its
            // geometry comes from the Container_* settings the writer takes from the panel's first
            // control.
            var container = new ControlContainer();
            leavePanel.Controls.Add(container);
            pReStoreCommonPanelProperties(leavePanel);
            Section section = pGetSectionByPanel(leavePanel);
            
            container.Name = leavePanel.Name + "_Container"; ;
           
            // int.Parse throws FormatException if a stored value is not an integer, which aborts
            // the restore partway.
            int x = int.Parse(section.Settings["Container_Location_X"].Value);
            int y = int.Parse(section.Settings["Container_Location_Y"].Value);
            container.Location = new Point(x, y);

            x = int.Parse(section.Settings["Container_Size_Width"].Value);
            y = int.Parse(section.Settings["Container_Size_Height"].Value);
            container.Size = new Size(x, y);
            container.Margin = new Padding(int.Parse(section.Settings["Container_Margin_All"].Value));
            container.TabIndex = int.Parse(section.Settings["Container_TabIndex"].Value);
        }
        
        private void pReStoreCommonPanelProperties(DockPanel panel)
        {
            Section section = pGetSectionByPanel(panel);
            // Dock, Visibility and SavedDock are parsed by enum name, matching the writer's
            // ToString output; FloatVertical and Tabbed are converted back from the numeric text
            // the writer stores.
            panel.Dock = (DockingStyle) Enum.Parse(typeof(DockingStyle), section.Settings["Dock"].Value);
            panel.Visibility = (DockVisibility) Enum.Parse( typeof(DockVisibility), section.Settings["Visibility"].Value);
            panel.FloatVertical = Numeric.ConvertToBool<string>(section.Settings["FloatVertical"].Value);
            panel.Tabbed = Numeric.ConvertToBool<string>(section.Settings["Tabbed"].Value);
           
            int x= int.Parse(section.Settings["Location_X"].Value);
            int y=int.Parse(section.Settings["Location_Y"].Value);
            panel.Location = new Point(x, y);

            x = int.Parse(section.Settings["Size_Width"].Value);
            y = int.Parse(section.Settings["Size_Height"].Value);
            panel.Size = new Size(x, y);
            panel.Margin = new Padding(int.Parse(section.Settings["Margin_All"].Value));
            
            x = int.Parse(section.Settings["FloatLocation_X"].Value);
            y = int.Parse(section.Settings["FloatLocation_Y"].Value);
            panel.FloatLocation=new Point(x,y);

            x = int.Parse(section.Settings["FloatSize_Width"].Value);
            y = int.Parse(section.Settings["FloatSize_Height"].Value);
            panel.FloatSize = new Size(x, y);

            x = int.Parse(section.Settings["OriginalSize_Width"].Value);
            y = int.Parse(section.Settings["OriginalSize_Height"].Value);
            panel.OriginalSize = new Size(x, y);

            panel.SavedDock = (DockingStyle)Enum.Parse(typeof(DockingStyle), section.Settings["SavedDock"].Value);
            
            panel.SavedIndex=int.Parse(section.Settings["SavedIndex"].Value);
            // The text "null" means no saved parent; any other value must be a GUID of a created
            // panel, or pFindDockPanel throws.
            if (section.Settings["SavedParent"].Value!="null")
            {
                panel.SavedParent=pFindDockPanel(new System.Guid(section.Settings["SavedParent"].Value)); 
            }

        }

        private DockPanel pGetActiveChild(DockPanel branchPanel)
        {
            string s=pGetSectionByPanel(branchPanel).Settings["ActiveChild"].Value;
            if (s == "null") return null;
            return pFindDockPanel(new System.Guid(s));
        }

        private DockPanel pFindDockPanel(System.Guid id)
        {
            // Linear search through leaves, then branches; cost grows with panel count, and each
            // ID lookup repeats it.
            foreach (DockPanel p in _LeavePanels)
            {
                if (p.ID == id) return p;
            }
            foreach (DockPanel p in _BranchPanels)
            {
                if (p.ID == id) return p;
            }
            // An ID absent from both arrays means the file refers to a panel that was never
            // created, reported with the GUID in the message.
            throw new DockPanelLayOutException("Falsche ID: " + id.ToString());
        }

        internal DockPanel FindLeavePanel(string name)
        {
            // Matches on Name, which came from the setting value; it returns the first match among
            // leaves only, or null.
            foreach (DockPanel p in _LeavePanels)
            {
                if (p.Name == name) return p;
            }
            return null;
        }


        private List<DockPanel> pFindBranchLinks(DockPanel ownerPanel)
        {
            var ret = new List<DockPanel>();
            // In BranchLinks each key is a child's "ID<guid>" and each value is the bare GUID of
            // its parent. Children are collected in the section's enumeration order, and new Guid
            // throws FormatException on malformed text.
            foreach (KeyValuePair<string, Setting> setting in _SideBarLayout.Sections["BranchLinks"].Settings)
            {
                if (ownerPanel.ID == new System.Guid(setting.Value.Value))
                {
                    ret.Add(pFindDockPanel(pGetIDfromXmlKey(setting.Key)));
                }
            }
            return ret;
        }
        #endregion ReStore Panels

        #region get Sections and key helper
        private Section pGetSectionByPanel(DockPanel panel)
        {
            return pGetSectionByKey("ID" + panel.ID.ToString());
        }
        private Section pGetSectionByKey(string sectionKey)
        {
            // A missing section is added as a new empty section to the in-memory configuration
            // rather than reported; the reader never saves it.
            if (!pSectionExist(sectionKey))
            {
                return _SideBarLayout.Sections.Add(sectionKey);
            }
            return _SideBarLayout.Sections[sectionKey];
        }

        private string pGetXmlKeyForPanel(DockPanel panel)
        {
            return "ID" + panel.ID.ToString();
        }

        private System.Guid pGetIDfromXmlKey(string key)
        {
            // Drops the two-character prefix added by the writer's pGetXmlKeyForPanel, leaving the
            // GUID text.
            return new System.Guid( key.Substring(2)); // "ID"
        }
        #endregion get Sections and key helper
    }
}
