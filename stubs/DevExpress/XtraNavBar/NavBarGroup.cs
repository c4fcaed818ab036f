// Stand-in for DevExpress (not served by any registry): a group of the navigation bar with its links.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup
    {
        public NavBarGroup()
        {
            ItemLinks = new NavLinkCollection(this);
        }

        public NavBarGroup(string caption) : this()
        {
            Caption = caption;
        }

        public string Caption { get; set; }

        public bool Expanded { get; set; } = true;

        public NavLinkCollection ItemLinks { get; }

        public NavBarControl NavBar { get; internal set; }
    }

    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        readonly NavBarGroup _Group;

        internal NavLinkCollection(NavBarGroup group)
        {
            _Group = group;
        }

        /// <summary> Adds a link to the item at the end of the group. </summary>
        public NavBarItemLink Add(NavBarItem item)
        {
            NavBarItemLink link = new NavBarItemLink(item) { Group = _Group };
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, NavBarItemLink item)
        {
            base.InsertItem(index, item);
            item.Group = _Group;
            _Group.NavBar?.pRebuild();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _Group.NavBar?.pRebuild();
        }
    }
}
