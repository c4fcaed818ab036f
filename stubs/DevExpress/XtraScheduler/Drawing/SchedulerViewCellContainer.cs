// Stand-in for DevExpress (not served by any registry): the cells of one column (a day of a resource) or row of a view.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraScheduler.Drawing
{
    public class SchedulerViewCellContainer
    {
        public Resource Resource { get; internal set; }

        public TimeInterval Interval { get; internal set; }

        public Rectangle Bounds { get; internal set; }

        public List<ITimeCell> Cells { get; } = new List<ITimeCell>();
    }
}
