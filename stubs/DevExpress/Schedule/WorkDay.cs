// Stand-in for DevExpress (not served by any registry): a rule of the work days of a scheduler.
using System;

namespace DevExpress.Schedule
{
    public abstract class WorkDay
    {
        public abstract bool IsWorkDay(DateTime date);
    }
}
