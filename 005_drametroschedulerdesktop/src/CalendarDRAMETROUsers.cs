using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Die Kalender eines Benutzers, zuletzt verwendeter zuerst.
    /// </summary>
    public class CalendarDRAMETROUsers : List<CalendarDRAMETROUser>
    {
        public CalendarDRAMETROUsers(IEnumerable<CalendarDRAMETROUser> calendarUsers) : base(calendarUsers)
        {
        }

        /// <summary>
        /// Guid des zuletzt verwendeten Kalenders; Guid.Empty, solange keiner verwendet wurde.
        /// </summary>
        public Guid LastUsedCalendar => this.Where(c => c.LastUsed > DateTime.MinValue).OrderByDescending(c => c.LastUsed).Select(c => c.DBGuid).FirstOrDefault();
    }
}
