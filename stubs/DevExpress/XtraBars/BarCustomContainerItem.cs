// Stand-in for DevExpress (not served by any registry): a bar item holding links to other items (a sub menu).
namespace DevExpress.XtraBars
{
    public class BarCustomContainerItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }
}
