using System;
using System.Collections.Generic;

namespace drametro.helper
{
    /// <summary>
    /// The special days of one year, one per key; see DateTimeHelper.GetSpecialDaysOfYear.
    /// </summary>
    public class SpecialDaysOfYear : Dictionary<SpecialDay.Type, SpecialDay>
    {
        public SpecialDaysOfYear(int year)
        {
            Year = year;
        }

        public int Year { get; }

        public void Add(SpecialDay specialDay)
        {
            Add(specialDay.Key, specialDay);
        }

        /// <summary>
        /// The days of the western Christian year that fall on the same date every year.
        /// </summary>
        public void AddFixedWesternSpecialDays(int year)
        {
            Add(new SpecialDay(SpecialDay.Type.NewYear, "Neujahr", new DateTime(year, 1, 1), true, true));
            Add(new SpecialDay(SpecialDay.Type.ChristmasEve, "Heiliger Abend", new DateTime(year, 12, 24), true, false));
            Add(new SpecialDay(SpecialDay.Type.ChristmasDay, "Christtag", new DateTime(year, 12, 25), true, true));
            Add(new SpecialDay(SpecialDay.Type.StStephensDay, "Stefanitag", new DateTime(year, 12, 26), true, true));
            Add(new SpecialDay(SpecialDay.Type.NewYearsEve, "Silvester", new DateTime(year, 12, 31), true, false));
        }

        /// <summary>
        /// The catholic feasts: those that move with Easter and those on a fixed date.
        /// </summary>
        public void AddCatholicSpecialDays(int year)
        {
            DateTime easter = DateTimeHelper.GetCatholicEasterDate(year);
            Add(new SpecialDay(SpecialDay.Type.Epiphany, "Heilige Drei Könige", new DateTime(year, 1, 6), true, true));
            Add(new SpecialDay(SpecialDay.Type.GoodFriday, "Karfreitag", easter.AddDays(-2), true, false));
            Add(new SpecialDay(SpecialDay.Type.EasterSunday, "Ostersonntag", easter, true, true));
            Add(new SpecialDay(SpecialDay.Type.EasterMonday, "Ostermontag", easter.AddDays(1), true, true));
            Add(new SpecialDay(SpecialDay.Type.AscensionDay, "Christi Himmelfahrt", easter.AddDays(39), true, true));
            Add(new SpecialDay(SpecialDay.Type.WhitSunday, "Pfingstsonntag", easter.AddDays(49), true, true));
            Add(new SpecialDay(SpecialDay.Type.WhitMonday, "Pfingstmontag", easter.AddDays(50), true, true));
            Add(new SpecialDay(SpecialDay.Type.CorpusChristi, "Fronleichnam", easter.AddDays(60), true, true));
            Add(new SpecialDay(SpecialDay.Type.AssumptionDay, "Mariä Himmelfahrt", new DateTime(year, 8, 15), true, true));
            Add(new SpecialDay(SpecialDay.Type.AllSaintsDay, "Allerheiligen", new DateTime(year, 11, 1), true, true));
            Add(new SpecialDay(SpecialDay.Type.ImmaculateConception, "Mariä Empfängnis", new DateTime(year, 12, 8), true, true));
        }

        /// <summary>
        /// The special day on that date, the time of day ignored, or null. Where two fall on one
        /// date (e.g. Christi Himmelfahrt on 1 May), a holiday comes before a plain special day.
        /// </summary>
        public SpecialDay GetSpecialDay(DateTime date)
        {
            SpecialDay found = null;
            foreach (SpecialDay specialDay in Values)
            {
                if (specialDay.Date == date.Date && (found == null || specialDay.IsHoliday && !found.IsHoliday))
                    found = specialDay;
            }
            return found;
        }

        public bool IsHoliday(DateTime date)
        {
            SpecialDay specialDay = GetSpecialDay(date);
            return specialDay != null && specialDay.IsHoliday;
        }
    }
}
