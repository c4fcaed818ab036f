// Stand-in for DevExpress (not served by any registry): links bar items (view switches, grouping, time scale, work
// time) to a scheduler control: a click on one runs its command on Control.
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.XtraBars;

namespace DevExpress.XtraScheduler.UI
{
    public class SchedulerBarController : Component, ISupportInitialize
    {
        public SchedulerBarController()
        {
            BarItems = new SchedulerBarItemCollection(this);
        }

        public SchedulerBarController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public SchedulerControl Control { get; set; }

        public SchedulerBarItemCollection BarItems { get; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class SchedulerBarItemCollection : Collection<BarItem>
    {
        readonly SchedulerBarController _Controller;

        internal SchedulerBarItemCollection(SchedulerBarController controller)
        {
            _Controller = controller;
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            if (item is SchedulerCommandBarItem command) command.Controller = _Controller;
        }
    }
}
