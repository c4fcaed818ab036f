// Stand-in for DevExpress (not served by any registry): a ribbon shown as tabs: one tab per visible page, its
// groups' items as tool strip buttons. With a backstage view as its application menu, a first tab "Datei" opens
// and closes it.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : TabControl, ISupportInitialize, IDXMenuManager
    {
        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Manager = new BarManager();
            Items = Manager.Items;
            Dock = DockStyle.Top;
            Height = 110;
        }

        public RibbonPageCollection Pages { get; }

        public BarManagerItemCollection Items { get; }

        public BarManager Manager { get; }

        public int MaxItemId { get { return Manager.MaxItemId; } set { Manager.MaxItemId = value; } }

        public RibbonControlStyle RibbonStyle { get; set; }

        public DefaultBoolean ShowApplicationButton { get; set; }

        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();

        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();

        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

        public DefaultBoolean DrawGroupCaptions { get; set; }

        TabPage _ApplicationTab;
        object _ApplicationButtonDropDownControl;
        TabPage _TabBeforeBackstage;

        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();

        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }

        public DefaultBoolean ShowExpandCollapseButton { get; set; }

        public bool ShowToolbarCustomizeItem { get; set; } = true;

        public RibbonStatusBar StatusBar { get; set; }

        public ToolTipController ToolTipController { get; set; }

        public bool TransparentEditors { get; set; }

        /// <summary> A BackstageViewControl set here gets the first tab ("Datei"), which opens and closes it. </summary>
        public object ApplicationButtonDropDownControl
        {
            get { return _ApplicationButtonDropDownControl; }
            set
            {
                _ApplicationButtonDropDownControl = value;
                // ShowApplicationButton is not consulted here; DevExpress hides the application
                // button when it is False.
                if (value is BackstageViewControl && _ApplicationTab == null)
                {
                    _ApplicationTab = new TabPage("Datei") { Name = "ApplicationTab" };
                    TabPages.Insert(0, _ApplicationTab);
                }
            }
        }

        /// <summary> Opens the backstage view, or closes it when open. </summary>
        public void ShowApplicationButtonContentControl()
        {
            var backstage = _ApplicationButtonDropDownControl as BackstageViewControl;
            if (backstage == null) return;
            if (!backstage.Visible)
            {
                _TabBeforeBackstage = SelectedTab;
                backstage.Visible = true;
                backstage.Focus();
            }
            else
            {
                backstage.Visible = false;
                if (_TabBeforeBackstage != null && _TabBeforeBackstage != _ApplicationTab && TabPages.Contains(_TabBeforeBackstage)) SelectedTab = _TabBeforeBackstage;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_ApplicationTab != null && TabPages.Contains(_ApplicationTab) && GetTabRect(TabPages.IndexOf(_ApplicationTab)).Contains(e.Location))
                ShowApplicationButtonContentControl();
        }

        /// <summary>
        /// Empty in this stub; DevExpress holds back the ribbon's layout until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary> Shows the visible pages as tabs, in page order. </summary>
        internal void pShowPages()
        {
            // after the application tab
            int tab = _ApplicationTab != null ? 1 : 0;
            foreach (RibbonPage page in Pages)
            {
                if (page.Visible)
                {
                    if (!TabPages.Contains(page.pTab)) TabPages.Insert(tab, page.pTab);
                    tab++;
                }
                else if (TabPages.Contains(page.pTab))
                    TabPages.Remove(page.pTab);
            }
            // a removed tab stays hidden, and a tab shows only when it gets selected: selected anew
            if (SelectedTab != null && !SelectedTab.Visible && Visible)
            {
                int selected = SelectedIndex;
                SelectedIndex = -1;
                SelectedIndex = selected;
            }
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        readonly RibbonControl _Ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            _Ribbon = ribbon;
        }

        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Ribbon = _Ribbon;
            _Ribbon.pShowPages();
        }

        protected override void RemoveItem(int index)
        {
            RibbonPage page = this[index];
            base.RemoveItem(index);
            if (_Ribbon.TabPages.Contains(page.pTab)) _Ribbon.TabPages.Remove(page.pTab);
            page.Ribbon = null;
        }
    }

    public class RibbonOptionsTouch
    {
        public bool ShowTouchUISelectorInQAT { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, TabletOffice, OfficeUniversal }

    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
}
