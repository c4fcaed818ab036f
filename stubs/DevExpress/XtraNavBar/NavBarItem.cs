// Stand-in for DevExpress (not served by any registry): an item of the navigation bar, shown through its links.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarItem
    {
        public NavBarItem()
        {
        }

        public NavBarItem(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; set; }

        public object Tag { get; set; }
    }

    public class NavItemCollection : Collection<NavBarItem>
    {
    }
}
