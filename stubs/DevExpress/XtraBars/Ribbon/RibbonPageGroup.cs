// Stand-in for DevExpress (not served by any registry): a group of a ribbon page; its links show as tool strip buttons.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup
    {
        internal readonly ToolStrip pStrip = new ToolStrip { Dock = DockStyle.Left, GripStyle = ToolStripGripStyle.Hidden, AutoSize = true };

        public RibbonPageGroup()
        {
            ItemLinks = new RibbonPageGroupItemLinkCollection(this);
        }

        public RibbonPageGroup(string text) : this()
        {
            Text = text;
        }

        public string Name { get { return pStrip.Name; } set { pStrip.Name = value; } }

        public string Text { get { return pStrip.Text; } set { pStrip.Text = value; } }

        public bool Visible { get { return pStrip.Visible; } set { pStrip.Visible = value; } }

        public RibbonPageGroupItemLinkCollection ItemLinks { get; }
    }

    public class RibbonPageGroupItemLinkCollection : Collection<BarItemLink>
    {
        readonly RibbonPageGroup _Group;

        internal RibbonPageGroupItemLinkCollection(RibbonPageGroup group)
        {
            _Group = group;
        }

        /// <summary>
        /// Only this Add shows a button; a link inserted otherwise stays invisible, unlike
        /// DevExpress.
        /// </summary>
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLinkCollection().Add(item);
            Add(link);
            _Group.pStrip.Items.Add(item.pCreateToolStripItem());
            return link;
        }
    }
}
