// Stand-in for DevExpress (not served by any registry): a drawn element of a scheduler view that stands for a time
// interval of a resource (a cell, a header, an appointment).
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler.Drawing
{
    public class SelectableIntervalViewInfo : ObjectInfoArgs
    {
        /// <summary>No element.</summary>
        public static readonly SelectableIntervalViewInfo Empty = new SelectableIntervalViewInfo();

        public TimeInterval Interval { get; set; } = TimeInterval.Empty;

        public Resource Resource { get; set; } = ResourceEmpty.Resource;

        public bool Selected { get; set; }
    }
}
