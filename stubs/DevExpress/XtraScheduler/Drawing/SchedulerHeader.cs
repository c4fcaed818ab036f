// Stand-in for DevExpress (not served by any registry): a header of a scheduler view (a day or a resource).
using DevExpress.Utils;

namespace DevExpress.XtraScheduler.Drawing
{
    public class SchedulerHeader : SelectableIntervalViewInfo
    {
        public string Caption { get; set; }

        public AppearanceObject CaptionAppearance { get; } = new AppearanceObject();

        public SchedulerHeaderAppearance Appearance { get; } = new SchedulerHeaderAppearance();

        /// <summary>A resource header (else a day header).</summary>
        internal bool IsResourceHeader { get; set; }
    }

    public class SchedulerHeaderAppearance
    {
        public AppearanceObject HeaderCaption { get; } = new AppearanceObject();
    }
}
