// Stand-in for DevExpress (not served by any registry): prints the days of a section as boxes in ColumnCount columns
// (the first days down the first column), each listing its appointments one below the other.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler.Reporting
{
    public class FullWeek : TimeCellsControlBase
    {
        public int ColumnCount { get; set; } = 2;

        internal override void pPrint(GraphicsCache cache, Rectangle bounds, TimeInterval section, ResourceBaseCollection resources, SchedulerPrintAdapter adapter)
        {
            var days = new List<DateTime>();
            for (DateTime day = section.Start.Date; day < section.End; day = day.AddDays(1)) days.Add(day);
            pPrintDayBoxes(cache, adapter, resources, days, bounds, Math.Max(1, ColumnCount), true, day => true, "dddd, d. MMMM");
        }
    }
}
