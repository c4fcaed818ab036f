/*
 * Describes a calendar month and a calendar quarter with start and end dates computed once in the
 * constructor. Both classes validate their inputs. They step to a neighbouring period by building
 * a new instance from the day just past either end. They compare equal by year plus month or
 * quarter, with matching hash codes so they work as dictionary keys. MonthInfo.Quarter links the
 * two by building the quarter that contains the month's first day.
 */
using System;

namespace cyrivo.helper
{
    public class MonthInfo
    {
        private int _Month;
        private int _Year;
        private DateTime _StartDate;
        private DateTime _EndDate;

        //------------------------------------------------------------------

        public int Month => _Month;
        public int Year => _Year;
        public DateTime StartDate => _StartDate;
        public DateTime EndDate => _EndDate;

        //------------------------------------------------------------------

        public MonthInfo(DateTime date) : this(date.Month, date.Year) { }

        public MonthInfo(int month, int year)
        {
            if (month < 1 || month > 12 || year < 0 || year > 9999)
                throw new ArgumentException("Der Monat muss ein Wert zwischen 1 und 12 und das Jahr muss ein Wert zwischen 0 und 9999 sein");
            _Month = month;
            _Year = year;
            _StartDate = new DateTime(year, month, 1);
            // The end date is the day before the first of the following month, so December rolls
            // over to January of the next year, and February gets its 28th or 29th without any
            // leap-year check.
            if (month == 12)
            {
                month = 1;
                year += 1;
            }
            else month += 1;
            _EndDate = new DateTime(year, month, 1).AddDays(-1);
        }

        //------------------------------------------------------------------

        public MonthInfo NextMonth => new MonthInfo(EndDate.AddDays(1));

        /// <summary>
        /// The day before StartDate lies in the previous month, so this steps back one month and
        /// goes from January into December of the prior year.
        /// </summary>
        public MonthInfo PreviousMonth => new MonthInfo(StartDate.AddDays(-1));

        public QuarterInfo Quarter => new QuarterInfo(_StartDate);

        //------------------------------------------------------------------

        public override bool Equals(object obj) => Equals(obj as MonthInfo);

        public bool Equals(MonthInfo obj)
        {
            if (obj == null) return false;
            return obj.Year == Year && obj.Month == Month;
        }

        public override int GetHashCode() => (17 * 29 + Year.GetHashCode()) * 29 + Month.GetHashCode();

        public override string ToString() => string.Format("{0:00}.{1:0000}", Month, Year);
    }

    public class QuarterInfo
    {
        private int _Quarter;
        private int _Year;
        private DateTime _StartDate;
        private DateTime _EndDate;

        //------------------------------------------------------------------

        public static int GetQuarter(DateTime date) => ((date.Month - 1) / 3 + 1);

        public int Quarter => _Quarter;
        public int Year => _Year;
        public DateTime StartDate => _StartDate;
        public DateTime EndDate => _EndDate;

        //------------------------------------------------------------------

        public QuarterInfo(DateTime date) : this(GetQuarter(date), date.Year) { }

        public QuarterInfo(int quarter, int year)
        {
            if (quarter < 1 || quarter > 4 || year < 0 || year > 9999)
                throw new ArgumentException("Das Quartal muss eine Zahl zwischen 1 und 4 und das Jahr eine Zahl zwischen 0 und 9999 sein");
            _Quarter = quarter;
            _Year = year;
            // Quarter q starts in month 3q-2 and ends the day before three months later, so
            // quarter 3 spans months 7 to 9. The DateTime constructor maps a date back through
            // (month-1)/3+1, so month 8 gives 7/3+1 = 3.
            _StartDate = new DateTime(year, quarter * 3 - 2, 1);
            _EndDate = _StartDate.AddMonths(3).AddDays(-1);
        }

        //------------------------------------------------------------------

        public QuarterInfo NextQuarter => new QuarterInfo(EndDate.AddDays(1));

        public QuarterInfo PreviousQuarter => new QuarterInfo(StartDate.AddDays(-1));

        //------------------------------------------------------------------

        public override bool Equals(object obj) => Equals(obj as QuarterInfo);

        public bool Equals(QuarterInfo obj)
        {
            if (obj == null) return false;
            return obj.Year == Year && obj.Quarter == Quarter;
        }

        public override int GetHashCode() => (17 * 29 + Year.GetHashCode()) * 29 + Quarter.GetHashCode();

        public override string ToString() => string.Format("{0}/{1:0000}", Quarter, Year);
    }
}
