// Stand-in for DevExpress (not served by any registry): the ribbon page groups of the scheduler commands.
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraScheduler.UI
{
    public class ArrangeRibbonPageGroup : RibbonPageGroup
    {
        public ArrangeRibbonPageGroup() : base("Anordnen") { }
    }

    public class GroupByRibbonPageGroup : RibbonPageGroup
    {
        public GroupByRibbonPageGroup() : base("Gruppieren nach") { }
    }
}
