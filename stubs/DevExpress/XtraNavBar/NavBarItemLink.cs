// Stand-in for DevExpress (not served by any registry): a link in a group of the navigation bar to an item.
namespace DevExpress.XtraNavBar
{
    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
        }

        public NavBarItem Item { get; }

        public string Caption => Item.Caption;

        public NavBarGroup Group { get; internal set; }
    }
}
