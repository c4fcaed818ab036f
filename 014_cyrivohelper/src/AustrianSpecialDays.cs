/*
 * Holds one year's special days as a dictionary keyed by special-day type, each value carrying a
 * name, a date and flags for nationwide and holiday. Internal code fills it through Add. Callers
 * then look days up by date, which scans all values and matches them with DateAndTime.SameDay.
 */
using System;
using System.Collections.Generic;
// The keys are the special days drametro.helper.DateTimeHelper knows for Austria.
using AustrianSpecialDayKey = drametro.helper.SpecialDay.Type;

namespace cyrivo.helper
{
    public class AustrianSpecialDay : IComparable<AustrianSpecialDay>
    {
        public AustrianSpecialDayKey Key;

        public string Name;
        public DateTime Date;
        public bool IsNationwide;
        public bool IsHoliday;

        public AustrianSpecialDay(AustrianSpecialDayKey key, string name, DateTime date, bool isNationwide, bool isHoliday)
        {
            Key = key;
            Name = name;
            Date = date;
            IsNationwide = isNationwide;
            IsHoliday = isHoliday;
        }

        /// <summary>
        /// Orders by Date alone, so sorting a list of these puts them in calendar order.
        /// </summary>
        public int CompareTo(AustrianSpecialDay otherSpecialDay) => Date.CompareTo(otherSpecialDay.Date);
    }

    public class AustrianSpecialDays : Dictionary<AustrianSpecialDayKey, AustrianSpecialDay>
    {

        private int year;

        public int Year => year;

        internal AustrianSpecialDays(int year) => this.year = year;

        /// <summary>
        /// Through base.Add a duplicate key throws ArgumentException, so each type occurs at most
        /// once.
        /// </summary>
        internal void Add(AustrianSpecialDayKey key, string name, DateTime date, bool nationWide, bool holiday) => base.Add(key, new AustrianSpecialDay(key, name, date, nationWide, holiday));

        public bool Contains(DateTime date)
        {
            foreach (AustrianSpecialDay specialDay in Values)
            {
                if (DateAndTime.SameDay(specialDay.Date, date)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first value in enumeration order that falls on the same day as date, or
        /// null, which IsHoliday turns into false.
        /// </summary>
        public AustrianSpecialDay GetSpecialDay(DateTime date)
        {
            foreach (AustrianSpecialDay specialDay in Values)
            {
                if (DateAndTime.SameDay(specialDay.Date, date)) return specialDay;
            }
            return null;
        }

        public bool IsHoliday(DateTime date)
        {
            AustrianSpecialDay specialDay = GetSpecialDay(date);
            return specialDay != null && specialDay.IsHoliday;
        }


    }
}
