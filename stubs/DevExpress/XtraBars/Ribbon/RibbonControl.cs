// Stand-in for DevExpress (not served by any registry): a ribbon shown as tabs: one tab per visible page, its
// groups' items as tool strip buttons.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : TabControl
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

        /// <summary> Shows the visible pages as tabs, in page order. </summary>
        internal void pShowPages()
        {
            int tab = 0;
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
