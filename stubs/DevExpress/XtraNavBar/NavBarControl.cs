// Stand-in for DevExpress (not served by any registry): the navigation bar, a panel showing each group's caption
// and below it its links as link labels; a click raises LinkClicked and makes the link the selected one.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    /// <summary>
    /// Shows the bar as a left-docked scrolling panel of Label and LinkLabel controls, rebuilt
    /// whenever a group or link is added or removed; a click sets SelectedLink, then raises
    /// LinkClicked. Unlike DevExpress, a group's Expanded flag is ignored, so collapsed groups
    /// still show links.
    /// </summary>
    public class NavBarControl : Panel
    {
        public NavBarControl()
        {
            Groups = new NavGroupCollection(this);
            Dock = DockStyle.Left;
            Width = 160;
            BorderStyle = BorderStyle.FixedSingle;
            AutoScroll = true;
        }

        public NavGroupCollection Groups { get; }

        public NavItemCollection Items { get; } = new NavItemCollection();

        public NavBarItemLink SelectedLink { get; set; }

        public event NavBarLinkEventHandler LinkClicked;

        /// <summary> Lays the groups and links out anew, top down. </summary>
        internal void pRebuild()
        {
            SuspendLayout();
            Controls.Clear();
            int top = 4;
            foreach (NavBarGroup group in Groups)
            {
                Label caption = new Label { Text = group.Caption, Font = new Font(Font, FontStyle.Bold), Location = new Point(4, top), AutoSize = true };
                Controls.Add(caption);
                top += caption.PreferredHeight + 6;
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    LinkLabel label = new LinkLabel { Text = link.Caption, Location = new Point(14, top), AutoSize = true, Tag = link };
                    label.LinkClicked += (s, e) => pClick(link);
                    Controls.Add(label);
                    top += label.PreferredHeight + 4;
                }
                top += 6;
            }
            ResumeLayout();
        }

        void pClick(NavBarItemLink link)
        {
            SelectedLink = link;
            LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
        }
    }

    public class NavGroupCollection : Collection<NavBarGroup>
    {
        readonly NavBarControl _NavBar;

        internal NavGroupCollection(NavBarControl navBar)
        {
            _NavBar = navBar;
        }

        protected override void InsertItem(int index, NavBarGroup item)
        {
            base.InsertItem(index, item);
            item.NavBar = _NavBar;
            _NavBar.pRebuild();
        }

        protected override void RemoveItem(int index)
        {
            this[index].NavBar = null;
            base.RemoveItem(index);
            _NavBar.pRebuild();
        }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : System.EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; }
    }
}
