using System;

namespace drametro.helper
{
    /// <summary>
    /// A named day of one year. IsHoliday: a public holiday, no work day. IsNationwide: kept all
    /// over the country, not only in one state (the patron saints' days).
    /// </summary>
    public class SpecialDay
    {
        public enum Type
        {
            NewYear, Epiphany, GoodFriday, EasterSunday, EasterMonday, AscensionDay, WhitSunday, WhitMonday,
            CorpusChristi, AssumptionDay, AllSaintsDay, ImmaculateConception, ChristmasEve, ChristmasDay,
            StStephensDay, NewYearsEve,
            StateHoliday, NationalHoliday, StJosephsDay, StFloriansDay, StRupertsDay, StMartinsDay, StLeopoldsDay,
            MothersDay, FathersDay
        }

        public SpecialDay(Type key, string name, DateTime date, bool isNationwide, bool isHoliday)
        {
            Key = key;
            Name = name;
            Date = date.Date;
            IsNationwide = isNationwide;
            IsHoliday = isHoliday;
        }

        public Type Key { get; }
        public string Name { get; }
        public DateTime Date { get; }
        public bool IsNationwide { get; }
        public bool IsHoliday { get; }
    }
}
