// Stand-in for DevExpress (not served by any registry): a time cell of a scheduler view.
using DevExpress.Utils;

namespace DevExpress.XtraScheduler.Drawing
{
    public interface ITimeCell
    {
        TimeInterval Interval { get; }
        Resource Resource { get; }
    }

    public class TimeCell : SelectableIntervalViewInfo, ITimeCell
    {
        /// <summary>Within the work time of its resource on a work day.</summary>
        public bool IsWorkTime { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>The colours of the cell while selected.</summary>
        public AppearanceObject SelectionAppearance { get; } = new AppearanceObject();
    }
}
