// Stand-in for DevExpress (not served by any registry): prints a section as a month sheet: a row per week (from the
// culture's first day of the week), a box per day listing its appointments; days outside the section stay empty.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler.Reporting
{
    public class HorizontalWeek : TimeCellsControlBase
    {
        internal override void pPrint(GraphicsCache cache, Rectangle bounds, TimeInterval section, ResourceBaseCollection resources, SchedulerPrintAdapter adapter)
        {
            DateTime first = section.Start.Date;
            first = first.AddDays(-(((int)first.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
            var days = new List<DateTime>();
            for (DateTime day = first; day < section.End || days.Count % 7 != 0; day = day.AddDays(1)) days.Add(day);
            pPrintDayBoxes(cache, adapter, resources, days, bounds, 7, false, day => section.Contains(day), "ddd, d. MMM");
        }
    }
}
