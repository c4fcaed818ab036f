// Stand-in for DevExpress (not served by any registry): a report control that prints the appointments of a page's
// section and resources. An appointment's background is its label colour; its content is drawn by
// CustomDrawAppointment handlers, else as times and subject.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraScheduler.Drawing;

namespace DevExpress.XtraScheduler.Reporting
{
    public abstract class TimeCellsControlBase : XRControl
    {
        protected static readonly Font pFont = new Font("Arial", 7f), pBoldFont = new Font("Arial", 8f, FontStyle.Bold);

        public ReportViewBase View { get; set; }

        public event CustomDrawObjectEventHandler CustomDrawAppointment;

        /// <summary>Prints the section of the page for its resources (none: the appointments of all) into the bounds.</summary>
        internal abstract void pPrint(GraphicsCache cache, Rectangle bounds, TimeInterval section, ResourceBaseCollection resources, SchedulerPrintAdapter adapter);

        /// <summary>The appointments of the interval that belong to one of the resources, by start (longer first).</summary>
        internal static List<Appointment> pAppointments(SchedulerPrintAdapter adapter, TimeInterval interval, ResourceBaseCollection resources)
        {
            return adapter.pGetAppointments(interval)
                          .Where(a => resources.Count == 0 || a.ResourceIds.Count == 0 || resources.Any(r => a.ResourceIds.Any(id => Equals(id, r.Id))))
                          .OrderBy(a => a.Start).ThenByDescending(a => a.Duration).ToList();
        }

        internal void pDrawAppointment(GraphicsCache cache, SchedulerPrintAdapter adapter, Appointment appointment, Resource resource, Rectangle bounds)
        {
            var look = adapter.pGetLook(appointment);
            var vi = new AppointmentViewInfo(appointment) { Resource = resource, Bounds = bounds, Cache = cache, Status = look.Status };
            vi.Appearance.BackColor = look.Label?.Color ?? Color.White;
            vi.Appearance.Font = pFont;
            vi.Appearance.FillRectangle(cache, bounds);
            cache.DrawRectangle(Pens.Gray, bounds);
            var e = new CustomDrawObjectEventArgs(cache, vi, bounds);
            CustomDrawAppointment?.Invoke(this, e);
            if (!e.Handled)
                vi.Appearance.DrawString(cache, $"{appointment.Start:H:mm}-{appointment.End:H:mm} {appointment.Subject}", Rectangle.Inflate(bounds, -2, -1),
                                         new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Character).GetStringFormat());
        }

        /// <summary>A caption in a grey box, centred.</summary>
        internal static void pDrawHeader(GraphicsCache cache, string text, Rectangle bounds)
        {
            cache.FillRectangle(Brushes.LightSteelBlue, bounds);
            cache.DrawRectangle(Pens.Gray, bounds);
            cache.DrawString(text, pBoldFont, Brushes.Black, bounds, TextOptions.DefaultOptionsCenteredWithEllipsis.GetStringFormat());
        }

        /// <summary>Days as boxes in columns (filled row by row, or column by column) listing their appointments one below the other.</summary>
        internal void pPrintDayBoxes(GraphicsCache cache, SchedulerPrintAdapter adapter, ResourceBaseCollection resources, IList<DateTime> days,
                                     Rectangle bounds, int columns, bool byColumn, Func<DateTime, bool> inSection, string dayFormat)
        {
            int rows = (int)Math.Ceiling(days.Count / (double)columns);
            float width = bounds.Width / (float)columns, height = bounds.Height / (float)Math.Max(1, rows);
            for (int i = 0; i < days.Count; i++)
            {
                int column = byColumn ? i / rows : i % columns, row = byColumn ? i % rows : i / columns;
                var box = new Rectangle((int)(bounds.Left + column * width), (int)(bounds.Top + row * height), (int)width, (int)height);
                cache.FillRectangle(inSection(days[i]) ? Brushes.White : Brushes.Gainsboro, box);
                cache.DrawRectangle(Pens.Gray, box);
                pDrawHeader(cache, days[i].ToString(dayFormat), new Rectangle(box.X, box.Y, box.Width, 18));
                if (!inSection(days[i])) continue;
                int y = box.Y + 20;
                foreach (Appointment a in pAppointments(adapter, new TimeInterval(days[i], days[i].AddDays(1)), resources))
                {
                    if (y + 40 > box.Bottom) break;
                    pDrawAppointment(cache, adapter, a, resources.FirstOrDefault(r => a.ResourceIds.Any(id => Equals(id, r.Id))) ?? ResourceEmpty.Resource,
                                     new Rectangle(box.X + 2, y, box.Width - 4, 40));
                    y += 42;
                }
            }
        }
    }
}
