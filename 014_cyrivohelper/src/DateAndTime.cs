using System;

namespace cyrivo.helper
{
    /// <summary>
    /// Datumshilfen unter dem Namen der cyrivo-Seite; gerechnet wird in drametro.helper.DateTimeHelper
    /// (österreichische Feiertage, Arbeitstage).
    /// </summary>
    public static class DateAndTime
    {
        /// <summary>
        /// Gleicher Kalendertag, die Uhrzeit zählt nicht.
        /// </summary>
        public static bool SameDay(DateTime date1, DateTime date2) => date1.Date == date2.Date;

        /// <summary>
        /// null oder nicht lesbar ergibt DateTime.MinValue.
        /// </summary>
        public static DateTime SafeConvertToDateTime(object arg) => drametro.helper.DateTimeHelper.SafeConvertToDateTime(arg);

        /// <summary>
        /// Der Tag selbst, wenn er ein Arbeitstag ist, sonst der nächste; Wochenenden und österreichische Feiertage zählen nicht.
        /// </summary>
        public static DateTime NextWorkDay(DateTime date) => drametro.helper.DateTimeHelper.NextWorkDay(date);
    }
}
