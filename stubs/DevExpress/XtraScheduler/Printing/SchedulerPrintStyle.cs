// Stand-in for DevExpress (not served by any registry): the print styles of the scheduler.
using System.Drawing;

namespace DevExpress.XtraScheduler.Printing
{
    public abstract class SchedulerPrintStyle
    {
        public Font AppointmentFont { get; set; } = SystemFonts.DefaultFont;
        public Font HeadingsFont { get; set; } = SystemFonts.DefaultFont;
    }

    /// <summary>Days with their time cells.</summary>
    public class DailyPrintStyle : SchedulerPrintStyle
    {
        public bool CalendarHeaderVisible { get; set; } = true;
        public bool PrintAllAppointments { get; set; }
    }
}
