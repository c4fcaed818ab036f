using System;
using System.Collections;
using System.Collections.Generic;
using cyrivo.xpo;
using cyrivo.helper;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
	/// <summary>
	/// Sortierte Einnahmen/Ausgaben-Liste. Kann Belegnummern vergeben.
	/// Liste enthält nur noch NICHT abgeschlossene Belege.
	/// </summary>
	public class BelegOrder : SortedList<IBelegOrder>
	{
		#region IComparer
		class BelegOrderComparer : IComparer<IBelegOrder>
		{
			public int Compare(IBelegOrder x, IBelegOrder y)
			{
				// Entries are ordered by paid date; a missing date sorts as the earliest value.
				return x.BezahltAm.GetValueOrDefault().CompareTo(y.BezahltAm.GetValueOrDefault());
			}
		}
		#endregion
		
		/// <summary>
		/// Das zu nummerierende Jahr.
		/// </summary>
		public int Year 
		{
			get; 
			private set;
		}

		/// <summary>
		/// Das älteste Jahr
		/// </summary>
		public int MinYear
		{
			get;
			private set;
		}

		/// <summary>
		/// Das Letzte Jahr
		/// </summary>
		public int MaxYear
		{
			get;
			private set;
		}

		/// <summary>
		/// Ist min. eine BelegNr.in der Liste vorhanden?
		/// </summary>
		public bool HasNumber { get; private set; }

		/// <summary>
		/// Filtert ABgeschlossene Belege und nur die des definierten Jahres
		/// </summary>
		/// <param name="belege"></param>
		public BelegOrder(IList belege, int jahr)
			: base(new BelegOrderComparer())
		{
			Year = jahr;
			if (belege.Count == 0)
				return;

			// MinYear starts above any real year so the first included entry sets it. If no entry
			// qualifies it stays 10000 and MaxYear stays 0.
			MinYear = 10000;
			foreach (IBelegOrder item in belege)
			{
				// Closed, reversed and unbooked entries are skipped before BezahltAm.Value is
				// read, so only booked entries reach that line.
				if (item.IsAbgeschlossen || item.Storniert || !item.Gebucht)
					continue;
				var belegYear = item.BezahltAm.Value.Year;
				if(belegYear < MinYear)
					MinYear = belegYear;
				if(belegYear > MaxYear)
					MaxYear = belegYear;
				
				if (belegYear == jahr)
				{
					Add(item);
					HasNumber |= !string.IsNullOrEmpty(item.BelegNr);
				}
			}
		}

		/// <summary>
		/// Setzt die BelegNr - Muster benutzt Platzhalter:
		/// # für die Nummer
		/// Y für das Jahr
		/// Ohne Muster wird die BelegNr gelöscht.
		/// </summary>
		/// <param name="pattern"></param>
		public void GiveNumber(string pattern = null)
		{
			if (Count > 0)
			{
				// The year comes from the first entry, since the constructor admits only entries
				// of one year.
				var y = this[0].BezahltAm.Value.Year.ToString();
				for (int i = 0; i < Count; i++)
				{
					// With a pattern, "#" becomes the 1-based position in date order and "Y" the
					// year. For example "Y-#" gives "2020-3" for the third entry. A null pattern
					// clears every number.
					this[i].BelegNr = pattern;
					if (pattern != null)
						this[i].BelegNr = cyrivo.helper.String.IfNull(this[i].BelegNr)
											.Replace("#", (i+1).ToString())
											.Replace("Y", y)
											.Trim();
				}
				(((CYRIVOObject)this[0]).Session as CYRIVOSession).Save();
			}
		}
	}
}
