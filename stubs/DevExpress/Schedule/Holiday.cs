// Stand-in for DevExpress (not served by any registry): a holiday (a day that is no work day) with its name.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Schedule
{
    public class Holiday : WorkDay
    {
        public Holiday(DateTime date, string displayName)
        {
            Date = date.Date;
            DisplayName = displayName;
        }

        public DateTime Date { get; }
        public string DisplayName { get; }

        public override bool IsWorkDay(DateTime date) => false;
    }

    public class HolidayBaseCollection : Collection<Holiday>
    {
    }
}
