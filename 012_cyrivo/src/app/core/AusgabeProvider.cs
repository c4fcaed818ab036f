/*
 * Keeps the EAAusgabe records owned by a parent object, blocks removal of booked ones, and exports
 * the records as a text table. The constructor attaches a CollectionChanged handler that throws
 * before a booked record is removed. MinYear and MaxYear scan booked, non-cancelled, non-deleted
 * records for the range of their payment years. The ToString overloads chain together: a year
 * becomes a date range, the range becomes criteria on StorniertAm and BezahltAm, and the criteria
 * select and sort the rows written under a header line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core {
	public class AusgabeProvider : cyrivo.xpo.CYRIVOCollection {
		internal AusgabeProvider(Session session, CYRIVOObject theOwner, DevExpress.Xpo.Metadata.XPMemberInfo refProperty)
			: base(session, theOwner, refProperty) {
			// The handler is attached once per instance, so the removal rule holds for the
			// collection's whole life.
			pDelegateCollectionChanged();
		}
		public Anwender Anwender {
			get { return (Parent as Anwender); }
		}
		/// <summary>
		/// Booked records cannot be removed
		/// </summary>
		private void pDelegateCollectionChanged() {
			this.CollectionChanged += delegate (object s, DevExpress.Xpo.XPCollectionChangedEventArgs e) {
				CYRIVOObject myParent = Parent;
				// While the parent is loading, deleted or disposed, removals pass unchecked, so
				// loading and deleting the parent do not trip the rule.
				if (myParent == null || myParent.IsLoading || myParent.IsDeleted || myParent.Disposed)
					return;
				if (e.CollectionChangedType == DevExpress.Xpo.XPCollectionChangedType.BeforeRemove) {
					EAAusgabe daRecord = e.ChangedObject as EAAusgabe;
					if (daRecord == null)
						return;
					// Throwing in BeforeRemove stops the removal; records that are not EAAusgabe,
					// and unbooked ones, are removed normally.
					if (daRecord.Gebucht)
						throw (new Exception("Einnahmen sind nicht löschbar!"));
				}
			};
		}
		/// <summary>
		/// Get the earliest year of the booked, not cancelled payments
		/// </summary>
		public int MinYear {
			get {
				// Starts at the current year, so the result is never later than today, and with no
				// matching records it is today's year.
				int n = DateTime.Today.Year;
				foreach (EAAusgabe el in this) {
					if (el.IsDeleted)
						continue;
					if (!el.Gebucht) continue;
					if (el.Storniert) continue;
					if (el.BezahltAm.Value.Year < n)
						n = el.BezahltAm.Value.Year;
				}
				return (n);
			}
		}
		/// <summary>
		/// Get the latest year of the booked, not cancelled payments
		/// </summary>
		public int MaxYear {
			get {
				// Zero marks that nothing was found, and the check below replaces it with the
				// current year.
				int n = 0;
				foreach (EAAusgabe el in this) {
					if (el.IsDeleted)
						continue;
					if (!el.Gebucht) continue;
					if (el.Storniert) continue;
					if (el.BezahltAm.Value.Year > n)
						n = el.BezahltAm.Value.Year;
				}
				if (n == 0)
					return DateTime.Today.Year;
				return (n);
			}
		}

		/// <summary>
		/// List for specific year
		/// </summary>
		/// <param name="year">The year to get outputs</param>
		/// <param name="separation">how the record should be separated</param>
		/// <returns>The generated string list</returns>
		public string ToString(int year, string separation = ";") {
			// For 2023, the range runs from 1 Jan 2023 00:00:00 to 31 Dec 2023 23:59:59.
			return (ToString(new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), separation));
		}
		public string ToString(DateTime startDatum, DateTime endDatum, string separation = ";") {
			// Reversed bounds are swapped, so the range is still usable.
			if (startDatum > endDatum)
				helper.Numeric.Switch<DateTime>(ref startDatum, ref endDatum);

			List<DevExpress.Data.Filtering.CriteriaOperator> o = new List<DevExpress.Data.Filtering.CriteriaOperator>();
			o.Add(DevExpress.Data.Filtering.CriteriaOperator.Parse("IsNull(StorniertAm)"));
			o.Add(DevExpress.Data.Filtering.CriteriaOperator.Parse("Not IsNull(BezahltAm)"));
			// A bound equal to DateTime.MinValue adds no filter, which leaves that side of the
			// range open.
			if (startDatum > DateTime.MinValue)
				o.Add(new DevExpress.Data.Filtering.BinaryOperator("BezahltAm", startDatum, DevExpress.Data.Filtering.BinaryOperatorType.GreaterOrEqual));
			if (endDatum > DateTime.MinValue)
				o.Add(new DevExpress.Data.Filtering.BinaryOperator("BezahltAm", endDatum, DevExpress.Data.Filtering.BinaryOperatorType.LessOrEqual));
			return (ToString(DevExpress.Data.Filtering.GroupOperator.Combine(DevExpress.Data.Filtering.GroupOperatorType.And, o), separation));

		}
		public string ToString(DevExpress.Data.Filtering.CriteriaOperator criteria, string separation = ";") {

			// Applies the criteria to this collection's records and sorts them by payment date,
			// oldest first.
			XPCollection<EAAusgabe> ausgaben = new XPCollection<EAAusgabe>(this, criteria);
			ausgaben.Sorting = new SortingCollection(new SortProperty[] { new SortProperty("BezahltAm", DevExpress.Xpo.DB.SortingDirection.Ascending) });

			helper.list.JoinList<string> theResult = new helper.list.JoinList<string>();
			// The header is written with ";" and then takes the chosen separator, so its columns
			// match the data lines.
			theResult.Add("BezahltAm;StorniertAm;Beleg;Konto;Text;Typ;Betrag;Steuer;Steuer (in Prozent);Betrag (Brutto);Zahlungsart".Replace(";", separation));

			for (int n = 0; n < ausgaben.Count; n++) {
				EAAusgabe a = ausgaben[n];
				helper.list.JoinList<string> theLine = new helper.list.JoinList<string>();
				theLine.Add(a.BezahltAm.Value.ToShortDateString());
				if (a.Storniert)
					theLine.Add(a.StorniertAm.Value.ToShortDateString());
				else
					theLine.Add("");
				// A separator inside the text becomes a space, so the field cannot split the line
				// into extra columns.
				theLine.Add(helper.String.IfNull(a.BelegNr).Replace(separation, " "));
				theLine.Add(helper.String.IfNull(a.Kontierung));
				theLine.Add(helper.String.IfNull(a.Bezeichnung).Replace(separation, " "));
				theLine.Add("Ausgabe");
				// The sign is flipped so the expense shows as negative. The same string fills both
				// amount columns because tax is fixed at zero.
				string szAmount = helper.Numeric.FormatDecimalAT(-a.Betrag.Value, 2, MidpointRounding.AwayFromZero);
				theLine.Add(szAmount);
				theLine.Add("0,00");
				theLine.Add("0,00");
				theLine.Add(szAmount);
				theLine.Add(((Zahlart)a.Buchungskreis.Value).ToString());
				theResult.Add(theLine.Join(separation));
			}
			// With no matching rows, the output is the header followed by this notice line.
			if (ausgaben.Count == 0)
				theResult.Add("Keine Ausgaben vorhanden!");
			return (theResult.Join(Environment.NewLine));
		}

	}
}
