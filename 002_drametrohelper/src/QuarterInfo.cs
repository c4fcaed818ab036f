using System;

//------------------------------------------------------------------------------
/// <summary>
///		Provides useful information about a given quarter.
///	</summary>
//------------------------------------------------------------------------------
namespace drametro.helper
{
	public class QuarterInfo
	{

		//----------------------------------------------------------------------
		/// <summary>Calculates the quarter to the given date</summary>
		/// <param name="date">Given date</param>
		/// <returns>Quarter integer 1 - 4</returns>
		public static int GetQuarter(DateTime date)
		{
			// Integer division groups the months three at a time: month 8 gives (7 / 3) + 1 = 3.
			return ((date.Month - 1) / 3) + 1;
		}

		public int Quarter { get;  }
		public int Year { get; }
		public DateTime StartDate { get; }
		public DateTime EndDate { get; }

		//----------------------------------------------------------------------
		/// <summary>Initializes a new instance of the QuarterInfo class.</summary>
		/// <param name="date">Any System.DateTime within the month.</param>
		public QuarterInfo(DateTime date) : this(GetQuarter(date), date.Year)
		{

		}

		//----------------------------------------------------------------------
		/// <summary>Initializes a new instance of the QuarterInfo class.</summary>
		/// <param name="mi">Monthinfo</param>
		public QuarterInfo(MonthInfo mi)
		{
			// A constructor cannot chain to the result of a property, so the values of the quarter
			// built from the month's StartDate are copied one by one. A null mi throws here.
			QuarterInfo qi = mi.Quarter;
			this.Quarter = qi.Quarter;
			this.Year = qi.Year;
			this.StartDate = qi.StartDate;
			this.EndDate = qi.EndDate;
		}

		//----------------------------------------------------------------------
		/// <summary>Initializes a new instance of the QuarterInfo class.</summary>
		/// <param name="quarter">A number representing a valid quarter 1-4.</param>
		/// <param name="year">a number representing a valid year 0-9999.</param>
		public QuarterInfo(int quarter, int year)
		{
			if (quarter >= 1 &&
				quarter <= 4 &&
				year >= 0 &&
				year <= 9999)
			{
				this.Quarter = quarter;
				this.Year = year;
				// First month of the quarter: quarter 3 gives (3 * 3) - 2 = 7.
				this.StartDate = new DateTime(year, (quarter * 3) - 2, 1);
				// Three months on, minus one day, gives the quarter's last day whatever the month
				// lengths, e.g. quarter 3/2024 ends on 30.09.2024.
				this.EndDate = this.StartDate.AddMonths(3).AddDays(-1);
			}
			else
			{
				throw new ArgumentException("Das Quartal muss eine Zahl zwischen 1 und 4 und das Jahr eine Zahl zwischen 0 und 9999 sein");
			}
		}

		//----------------------------------------------------------------------
		/// <summary>Gets the next Quarter.</summary>
		public QuarterInfo NextQuarter => new QuarterInfo(this.EndDate.AddDays(1));

		//----------------------------------------------------------------------
		/// <summary>Gets the previous quarter.</summary>
		public QuarterInfo PreviousQuarter => new QuarterInfo(this.StartDate.AddDays(-1));

		//----------------------------------------------------------------------
		public override bool Equals(object obj)
		{
			// A null or an object of another type becomes null here and so compares unequal.
			return this.Equals(obj as QuarterInfo);
		}
		
		//----------------------------------------------------------------------
		public bool Equals(QuarterInfo obj)
		{
			if (obj == null)
				return false;

			// Only Year and Quarter decide equality; StartDate and EndDate follow from them.
			return (obj.Year == this.Year && obj.Quarter == this.Quarter);
		}

		//----------------------------------------------------------------------
		public override int GetHashCode()
		{
			// http://cyrivo.informit.de/artikel/8397
			unchecked
			{
				int hash = 17;

				// Uses the same two fields as Equals, so equal instances always get equal hashes.
				hash = hash * 29 + this.Year.GetHashCode();
				hash = hash * 29 + this.Quarter.GetHashCode();
				return hash;
			}
		}

		//----------------------------------------------------------------------
		/// <summary>Returns a String representation of this object.</summary>
		public override string ToString()
		{
			// The quarter is not padded while the year is, e.g. quarter 3 of 2024 gives "3/2024".
			return string.Format("{0}/{1:0000}", Quarter, Year);
		}

	}
}
