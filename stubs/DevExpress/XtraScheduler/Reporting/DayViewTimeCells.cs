// Stand-in for DevExpress (not served by any registry): prints days as columns of time cells (per resource, then per
// day): rows of TimeScale within VisibleTime, appointments placed by their time (side by side where they overlap).
// Appointments outside VisibleTime are left out, or listed in extra cells below the columns when ExtraCells.Visible.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraScheduler.Reporting
{
    public class DayViewTimeCells : TimeCellsControlBase
    {
        const int HeaderHeight = 18, RulerWidth = 40, ExtraHeight = 130;

        public TimeOfDayInterval VisibleTime { get; set; } = TimeOfDayInterval.Day;

        public TimeSpan TimeScale { get; set; } = TimeSpan.FromMinutes(30);

        public ExtraCellsOptions ExtraCells { get; } = new ExtraCellsOptions();

        internal override void pPrint(GraphicsCache cache, Rectangle bounds, TimeInterval section, ResourceBaseCollection resources, SchedulerPrintAdapter adapter)
        {
            var columnResources = resources.Count == 0 ? new List<Resource> { ResourceEmpty.Resource } : resources.ToList();
            var days = new List<DateTime>();
            for (DateTime day = section.Start.Date; day < section.End; day = day.AddDays(1)) days.Add(day);
            TimeSpan scale = TimeScale > TimeSpan.Zero ? TimeScale : TimeSpan.FromMinutes(30);
            int rows = Math.Max(1, (int)Math.Ceiling((VisibleTime.End - VisibleTime.Start).Ticks / (double)scale.Ticks));
            int top = bounds.Top + (resources.Count > 0 ? 2 : 1) * HeaderHeight, bottom = bounds.Bottom - (ExtraCells.Visible ? ExtraHeight : 0);
            float rowHeight = (bottom - top) / (float)rows, width = (bounds.Width - RulerWidth) / (float)(days.Count * columnResources.Count);
            // The stub draws its own time ruler here, and the resource and day headers below,
            // inside its own bounds; in DevExpress reports the ruler and the headers are printed
            // by separate controls such as DayViewTimeRuler and HorizontalDateHeaders.
            for (int r = 0; r < rows; r++)
            {
                TimeSpan time = VisibleTime.Start + TimeSpan.FromTicks(scale.Ticks * r);
                if (r == 0 || time.Minutes == 0)
                    cache.DrawString(time.ToString("hh\\:mm"), pFont, Brushes.Black, new Rectangle(bounds.Left, (int)(top + r * rowHeight), RulerWidth - 2, 12), new StringFormat());
            }
            for (int c = 0; c < days.Count * columnResources.Count; c++)
            {
                Resource resource = columnResources[c / days.Count];
                DateTime day = days[c % days.Count];
                int x = (int)(bounds.Left + RulerWidth + c * width), w = (int)(bounds.Left + RulerWidth + (c + 1) * width) - x;
                if (resources.Count > 0 && c % days.Count == 0)
                    pDrawHeader(cache, resource.Caption, new Rectangle(x, bounds.Top, (int)(days.Count * width), HeaderHeight));
                pDrawHeader(cache, day.ToString("dddd, d. MMMM"), new Rectangle(x, top - HeaderHeight, w, HeaderHeight));
                for (int r = 0; r < rows; r++)
                    cache.DrawRectangle(Pens.LightGray, new Rectangle(x, (int)(top + r * rowHeight), w, (int)rowHeight));
                pPrintColumn(cache, adapter, resource, day, new Rectangle(x, top, w, bottom - top), rowHeight / scale.Ticks, new Rectangle(x, bottom, w, bounds.Bottom - bottom));
            }
        }

        void pPrintColumn(GraphicsCache cache, SchedulerPrintAdapter adapter, Resource resource, DateTime day, Rectangle column, double pixelsPerTick, Rectangle extra)
        {
            var only = new ResourceBaseCollection();
            if (resource != ResourceEmpty.Resource) only.Add(resource);
            DateTime from = day + VisibleTime.Start, to = day + VisibleTime.End;
            var all = pAppointments(adapter, new TimeInterval(day, day.AddDays(1)), only);
            var inside = all.Where(a => a.Start < to && from < a.End).ToList();
            var lanes = new List<DateTime>();
            var placed = new List<(Appointment Appointment, int Lane)>();
            foreach (Appointment a in inside)
            {
                int lane = lanes.FindIndex(end => end <= a.Start);
                if (lane < 0) { lanes.Add(a.End); lane = lanes.Count - 1; } else lanes[lane] = a.End;
                placed.Add((a, lane));
            }
            float laneWidth = (column.Width - 4) / (float)Math.Max(1, lanes.Count);
            foreach (var p in placed)
            {
                int y1 = column.Top + (int)((Math.Max(p.Appointment.Start.Ticks, from.Ticks) - from.Ticks) * pixelsPerTick);
                int y2 = column.Top + (int)((Math.Min(p.Appointment.End.Ticks, to.Ticks) - from.Ticks) * pixelsPerTick);
                pDrawAppointment(cache, adapter, p.Appointment, resource, new Rectangle((int)(column.Left + 2 + p.Lane * laneWidth), y1, (int)laneWidth - 1, Math.Max(y2 - y1, 12)));
            }
            if (!ExtraCells.Visible) return;
            int y = extra.Top + 2;
            foreach (Appointment a in all.Except(inside))
            {
                if (y + 40 > extra.Bottom) break;
                pDrawAppointment(cache, adapter, a, resource, new Rectangle(extra.Left + 2, y, extra.Width - 4, 40));
                y += 42;
            }
        }
    }

    /// <summary>Cells below the day columns that list the appointments outside the visible time.</summary>
    public class ExtraCellsOptions
    {
        public bool Visible { get; set; }
    }
}
