// Stand-in for DevExpress (not served by any registry): the colours of a resource's cells (work time: CellLight).
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.XtraScheduler
{
    public class SchedulerColorSchema
    {
        public SchedulerColorSchema(Color baseColor)
        {
            BaseColor = baseColor;
            Cell = System.Windows.Forms.ControlPaint.Light(baseColor);
            CellLight = System.Windows.Forms.ControlPaint.LightLight(baseColor);
        }

        public Color BaseColor { get; }
        public Color Cell { get; set; }
        public Color CellLight { get; set; }
    }

    public class SchedulerColorSchemaCollection : Collection<SchedulerColorSchema>
    {
    }
}
