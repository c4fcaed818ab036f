// Stand-in for DevExpress (not served by any registry): a ribbon page: a tab while visible; its groups show as tool strips.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage
    {
        internal readonly TabPage pTab = new TabPage();
        bool _Visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public RibbonControl Ribbon { get; internal set; }

        public string Name { get { return pTab.Name; } set { pTab.Name = value; } }

        public string Text { get { return pTab.Text; } set { pTab.Text = value; } }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                Ribbon?.pShowPages();
            }
        }

        public RibbonPageGroupCollection Groups { get; }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        readonly RibbonPage _Page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            _Page = page;
        }

        /// <summary>
        /// A removed group's strip stays on the tab here, unlike DevExpress.
        /// </summary>
        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            base.InsertItem(index, item);
            _Page.pTab.Controls.Add(item.pStrip);
            item.pStrip.BringToFront();
        }
    }
}
