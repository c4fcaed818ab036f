using System;

//------------------------------------------------------------------------------
/// <summary>
///		Provides useful information about a given month.
///	</summary>
//------------------------------------------------------------------------------
namespace drametro.helper
{
	public class MonthInfo
	{
		/// <summary>
		/// A new array is built on every access, so changing it never affects other callers. It
		/// holds 13 entries with January at index 0, which is why MonthName indexes with Month-1.
		/// </summary>
		public static string[] MonthNames => new System.Globalization.CultureInfo("de-AT").DateTimeFormat.MonthNames;
		public int Month { get; }
		public int Year { get; }
		public DateTime StartDate { get; }
		public DateTime EndDate { get; }

		//----------------------------------------------------------------------
		/// <summary>Initializes a new instance of the MonthInfo class.</summary>
		/// <param name="date">Any System.DateTime within the month.</param>
		public MonthInfo(DateTime date) : this(date.Month, date.Year)
		{
		}

		//----------------------------------------------------------------------
		/// <summary>Initializes a new instance of the MonthInfo class.</summary>
		/// <param name="month">An integer representing a valid month 1-12.</param>
		/// <param name="year">An integer representing a valid year 0-9999.</param>
		public MonthInfo(int month, int year)
		{
			if (month < 1 || month > 12 || year < 0 || year > 9999)
			{
				throw new ArgumentException("Der Monat muss ein Wert zwischen 1 und 12 und das Jahr muss ein Wert zwischen 0 und 9999 sein");
			}

			Month = month;
			Year = year;
			StartDate = new DateTime(year, month, 1);
			// December rolls over to January of the next year, because EndDate is the day before
			// the first of the following month; for 2/2024 this gives 29.02.2024.
			if (month == 12)
			{
				month = 1;
				year++;
			}
			else
			{
				month++;
			}

			EndDate = new DateTime(year, month, 1).AddDays(-1);
		}
		
		//----------------------------------------------------------------------
		/// <summary>Gets the name of the month.</summary>
		public string MonthName => Month < 1 ? "" : MonthNames[Month-1];
		
		//----------------------------------------------------------------------
		/// <summary>Gets the following Month.</summary>
		public MonthInfo NextMonth => new MonthInfo(this.EndDate.AddDays(1));

		//----------------------------------------------------------------------
		/// <summary>Gets the previous Month.</summary>
		public MonthInfo PreviousMonth => new MonthInfo(this.StartDate.AddDays(-1));

		//----------------------------------------------------------------------
		/// <summary>Returns the object of the corresponding quarter</summary>
		public QuarterInfo Quarter => new QuarterInfo(StartDate);

		//----------------------------------------------------------------------
		public override bool Equals(object obj)
		{
			// A null or an object of another type becomes null here and so compares unequal.
			return this.Equals(obj as MonthInfo);
		}

		//----------------------------------------------------------------------
		public bool Equals(MonthInfo obj)
		{
			if (obj == null)
				return false;

			// Only Year and Month decide equality; StartDate and EndDate follow from them.
			return (obj.Year == this.Year && obj.Month == this.Month);
		}

		//----------------------------------------------------------------------
		public override int GetHashCode()
		{
			// http://cyrivo.informit.de/artikel/8397
			unchecked
			{
				int hash = 17;

				// Uses the same two fields as Equals, so equal instances always get equal hashes.
				hash = hash * 29 + Year.GetHashCode();
				hash = hash * 29 + Month.GetHashCode();
				return hash;
			}
		}

		//----------------------------------------------------------------------
		/// <summary>Returns a String representation of this object.</summary>
		public override string ToString()
		{
			// Month is padded to two digits and year to four, e.g. month 3 of 2024 gives
			// "03.2024".
			return string.Format("{0:00}.{1:0000}", Month, Year);
		}
	}
}
