/*
 * Carries a collection of AppointmentConflict values as an exception and builds its message from
 * them; the collection is stored as given and enumerated again on every read of Message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler
{
    public class AppointmentConflictException : Exception
    {
        public IEnumerable<AppointmentConflict> Conflicts { get; private set; }

        public AppointmentConflictException(IEnumerable<AppointmentConflict> conflicts)
        {
            Conflicts = conflicts;
        }

        public override string Message
        {
            get
            {
                var allDayConflict = Conflicts.FirstOrDefault(conflict => conflict.Type == AppointmentConflictType.IsAllDay);
                // An all-day conflict alone stands in for everything; otherwise only the first
                // conflict of each type is kept, so types A, B, A yield A, B, joined one per line.
                var remainingConflicts = allDayConflict != null ? new[] { allDayConflict } : Conflicts.Where(conflict => conflict == Conflicts.FirstOrDefault(nestedConflict => nestedConflict.Type == conflict.Type));
                return String.Join("\n", remainingConflicts);
            }
        }
    }
}
