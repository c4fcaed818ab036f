/*
 * Keeps a user's business trips (Fahrten) and turns them into journal entries and CSV exports.
 * EAFahrt is the persisted trip: Beginn and Ende fill each other through a shared guard flag, and
 * GesamtBetrag is recomputed whenever distance, rate or daily allowance changes. FahrtProvider is
 * the trip collection of one Anwender, sorted by Beginn. It fills defaults for new trips from the
 * newest saved ones, caches vehicle and route lists, blocks removal of trips in closed years and
 * exports a date range as CSV. Its KRLSessionWatchlist callback wraps each reported trip and
 * Vorgang in a FahrtJournal and passes it to FiskalJournalWriter. The other journal classes map
 * bookings, invoices and free system events onto the same IEABusiness shape.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.repository;
using cyrivo.xpo;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
/// <summary>
/// Presents one trip as a journal entry: the date is the trip's Beginn, the user is the one passed
/// in rather than read from the trip, and the invoice and booking fields are fixed placeholders.
/// </summary>
class FahrtJournal : IEABusiness
{
	private EAFahrt _Fahrt;
	private KRLSessionWatchlist.Vorgang _Vorgang;

	public FahrtJournal(EAFahrt fahrt, Anwender anwender, KRLSessionWatchlist.Vorgang vorgang)
	{
		_Fahrt = fahrt;
		_Vorgang = vorgang;
		Anwender = anwender;
	}

	public Anwender Anwender { get; private set; }
	public DateTime? Datum { get { return _Fahrt.Beginn; } }
	/// <summary>
	/// Walks Behandlung, then Serie, then Patient, and yields null as soon as any link is missing,
	/// so trips without a treatment have no patient number.
	/// </summary>
	public int? PatientNr { get { return (_Fahrt.Behandlung == null || _Fahrt.Behandlung.Serie == null || _Fahrt.Behandlung.Serie.Patient == null ? (int?)null : _Fahrt.Behandlung.Serie.Patient.Oid); } }
	public string  FormatedRechnNr { get { return "-"; } }
	public int? Belegerteilung { get { return 0; } }
	public int? Buchungskreis { get { return 0; } }
	public int? BuchungNr { get { return 0; } }
	/// <summary>
	/// A deleted trip is journaled with the opposite sign. For example, a GesamtBetrag of 12.60 is
	/// written as -12.60 when the Vorgang is Deleted.
	/// </summary>
	public decimal? GesamtBetrag { get { return (_Vorgang == KRLSessionWatchlist.Vorgang.Deleted ? decimal.Negate(_Fahrt.GesamtBetrag.Value) : _Fahrt.GesamtBetrag); } }
	public string Vorgang { get { return "Fahrt: " + _Vorgang; } }
	/// <summary>
	/// Joins purpose, vehicle in parentheses, route, distance and the EditValue text; Trim drops
	/// the trailing space left when EditValue's ToString returns an empty string.
	/// </summary>
	public string Beleg { get { return string.Format("{0} ({1}) {2}: {3} {4}", _Fahrt.Fahrtzweck, _Fahrt.Fahrzeug, _Fahrt.Route, _Fahrt.Distanz, _Fahrt.EditValue).Trim(); } }
}

/// <summary>
/// Journal entry not tied to any trip, booking or invoice: the amount is zero, and the caller sets
/// Vorgang and Beleg. Datum reads the clock on every access, so two reads can differ.
/// </summary>
class SystemJournal : IEABusiness
{
	public SystemJournal(Anwender anwender)
	{
		Anwender = anwender;
	}

	public Anwender Anwender { get; private set; }
	public DateTime? Datum { get { return DateTime.Now; } }
	public int? PatientNr { get { return null; } }
	public string FormatedRechnNr { get { return "-"; } }
	public int? Belegerteilung { get { return 0; } }
	public int? Buchungskreis { get { return null; } }
	public int? BuchungNr { get { return null; } }
	public decimal? GesamtBetrag { get { return 0.00M; } }
	public string Vorgang { get; set; }
	public string Beleg { get; set; }
}

/// <summary>
/// Presents an income or expense booking as a journal entry, taking user, date, numbers and amount
/// straight from the booking.
/// </summary>
class BuchungJournal : IEABusiness
{
	private IEABuchung _Buchung;

	public BuchungJournal(IEABuchung buchung)
	{
		_Buchung = buchung;
	}

	public Anwender Anwender { get { return _Buchung.Anwender; } }
	public DateTime? Datum { get { return _Buchung.GebuchtAm; } }
	public int? PatientNr { get { return null; } }
	/// <summary>
	/// The type test is exact, so only a booking whose runtime type is EAEinnahme itself shows its
	/// invoice number; everything else shows "-".
	/// </summary>
	public string  FormatedRechnNr { get { return (_Buchung.GetType().Equals(typeof(EAEinnahme)) ? ((EAEinnahme)_Buchung).EARechnung.FormatedRechnNr : "-"); } }
	public int? Belegerteilung { get { return 0; } }
	public int? Buchungskreis { get { return _Buchung.Buchungskreis; } }
	public int? BuchungNr { get { return _Buchung.BuchungNr; } }
	public decimal? GesamtBetrag { get { return _Buchung.Betrag; } }

	public string Vorgang
	{
		get
		{
			// The label combines exact runtime type and cancellation state. Any other type,
			// including subclasses of the two, throws when Vorgang is read.
			if (_Buchung.GetType().Equals(typeof(EAEinnahme)))
				return "Buchung: " + (_Buchung.Storniert ? "Einnahme-Storno" : "Einnahme");
			if (_Buchung.GetType().Equals(typeof(EAAusgabe)))
				return "Buchung: " + (_Buchung.Storniert ? "Ausgabe-Storno" : "Ausgabe");
			// Not valid
			throw new NotSupportedException("Falscher Typ " + _Buchung.GetType());
		}
	}

	public string Beleg { get { return _Buchung.Bezeichnung; } }
}

/// <summary>
/// Presents an invoice or dunning letter as a journal entry; BuchungNr is always null because an
/// invoice is not a booking.
/// </summary>
class FakturaJournal : IEABusiness
{
	private EARechnung _EARechnung;
	
	public FakturaJournal(EARechnung hn)
	{
		_EARechnung = hn;
	}

	public Anwender Anwender { get { return _EARechnung.Anwender; } }
	public DateTime? Datum { get { return _EARechnung.Datum; } }
	/// <summary>
	/// Only a missing Serie yields null; when Serie is present, its Patient is dereferenced without
	/// a check.
	/// </summary>
	public int? PatientNr { get { return (_EARechnung.Serie == null ? (int?)null : _EARechnung.Serie.Patient.Oid); } }
	public string  FormatedRechnNr { get { return _EARechnung.FormatedRechnNr; } }
	public int? Belegerteilung { get { return _EARechnung.Belegerteilung; } }
	public int? Buchungskreis { get { return _EARechnung.Buchungskreis; } }
	public int? BuchungNr { get { return null; } }
	public decimal? GesamtBetrag { get { return _EARechnung.GesamtBetrag; } }

	/// <summary>
	/// Order matters: a cancelled invoice reports "Storno" even if it is a Mahnung. A cancelling
	/// credit note comes next, then dunning letters, and anything else is labelled by whether its
	/// income is paid (Bar) or open (OP).
	/// </summary>
	public string Vorgang
	{
		get
		{
			if (_EARechnung.Storniert)
				return "Faktura: Storno";
			if (_EARechnung.IsStorno)
				return "Faktura: Storno-Gutschrift";
			if (_EARechnung.GetType().Equals(typeof(EAMahnung)))
				return "Mahnung";
			// Rest
			return ("Faktura: " + (_EARechnung.Einnahme.Bezahlt ? "Bar" : "OP"));
		}
	}

	public string Beleg { get { return _EARechnung.Faktura.ToString(); } }
}

public class FahrtProvider : CYRIVOCollection
{
	/// <summary>
	/// Both lists sort by current culture. _Routen stays null until first read; _Fahrzeuge is
	/// refilled whenever it is read while empty.
	/// </summary>
	private KRLSessionWatchlist _KRLWatchlist;
	private SortedList<string> _Routen = null;
	private readonly SortedList<string> _Fahrzeuge = new SortedList<string>(StringComparer.CurrentCulture);

	#region Initialization / Termination

	internal FahrtProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty) : base(session, theOwner, refProperty)
	{
		// Sorting by Beginn ascending puts the newest trip at the highest index; the ...Zuletzt
		// lookups walk backwards and rely on that order.
		Sorting = new SortingCollection(new SortProperty[] { new SortProperty("Beginn", DevExpress.Xpo.DB.SortingDirection.Ascending) });
		pDelegateCollectionChanged();

		// The watchlist is given pWriteFahrtJournal as its callback; each tuple it supplies
		// becomes one FahrtJournal entry.
		_KRLWatchlist = new KRLSessionWatchlist((CYRIVOSession)session, typeof(EAFahrt), this.pWriteFahrtJournal);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Null when the owning object is not an Anwender; default values and journal entries then
	/// carry no user.
	/// </summary>
	public Anwender Anwender { get { return Parent as Anwender; } }

	#endregion
	
	#region Methods

	private void pDelegateCollectionChanged()
	{
		// Events are ignored while the parent is missing, loading, deleted or disposed. Adds feed
		// the vehicle and route lists. Removing a saved trip that is not deletable throws, and the
		// exception propagates out of the remove call; unsaved trips can always be removed.
		CollectionChanged += delegate(object s, XPCollectionChangedEventArgs e)
		{
			CYRIVOObject parent = Parent;
			if (parent == null || parent.IsLoading || parent.IsDeleted || parent.Disposed)
				return;

			switch (e.CollectionChangedType)
			{
				case XPCollectionChangedType.AfterAdd:
					EAFahrt eaNewFahrt = e.ChangedObject as EAFahrt;
					if (eaNewFahrt == null) return;
					pRefreshLists(eaNewFahrt);
					break;

				case XPCollectionChangedType.BeforeRemove:
					EAFahrt Fahrt = e.ChangedObject as EAFahrt;
					if (Fahrt == null || Fahrt.IsNew) return;

					if (!Fahrt.IsDeletable)
						throw new Exception("Nicht löschbar!");
					break;
			}
		};
	}

	public EAFahrt GetNewFahrt()
	{
		EAFahrt newFahrt = Factory.XPO.NewEO<EAFahrt>(Session);
		pSetDefaultValues(newFahrt);
		return newFahrt;
	}

	/// <summary>
	/// Assigning Behandlung on the new trip also sets the treatment key, fills purpose and note
	/// from the patient, and re-applies the treatment date.
	/// </summary>
	public EAFahrt GetNewFahrt(Behandlung beh)
	{
		EAFahrt newFahrt = Factory.XPO.NewEO<EAFahrt>(Session);
		pSetDefaultValues(newFahrt);
		newFahrt.Beginn = newFahrt.Ende = beh.Datum;
		newFahrt.Behandlung = beh;
		return newFahrt;
	}

	/// <summary>
	/// Copies route, vehicle, rate and distance from the template, but not purpose, note or daily
	/// allowance. The purpose comes from the Behandlung setter, and setting rate and distance
	/// recomputes GesamtBetrag.
	/// </summary>
	public EAFahrt CloneFahrt(Behandlung beh, EAFahrt template)
	{
		if (template == null)
			return null;

		// https://documentation.devexpress.com/#Xaf/CustomDocument3176
		// System.MissingMethodException : No parameterless constructor defined for type of 'cyrivo.app.core.EAFahrt'.
		EAFahrt newFahrt = Factory.XPO.NewEO<EAFahrt>(Session);
		newFahrt.SetAnwender(Anwender);
		newFahrt.Beginn = newFahrt.Ende = beh.Datum;
		newFahrt.Route = template.Route;
		newFahrt.Fahrzeug = template.Fahrzeug;
		newFahrt.KmGeld = template.KmGeld;
		newFahrt.Distanz = template.Distanz;
		newFahrt.Behandlung = beh;
		return newFahrt;
	}

	/// <summary>
	/// The vehicle comes from the newest saved trip and the rate from the newest saved trip with
	/// that vehicle. With no saved trips this gives "PKW" and 0.42.
	/// </summary>
	private void pSetDefaultValues(EAFahrt newFahrt)
	{
		newFahrt.SetAnwender(Anwender);
		newFahrt.Beginn = newFahrt.Ende = DateTime.Today;
		newFahrt.Fahrzeug = FahrzeugZuletzt;
		newFahrt.KmGeld = KmGeldZuletzt(newFahrt.Fahrzeug);
	}

	/// <summary>
	/// Linear scan that returns the first trip whose stored treatment key equals beh.Oid, or null;
	/// beh must not be null.
	/// </summary>
	public EAFahrt GetFahrt(Behandlung beh)
	{
		foreach (EAFahrt fahrt in this)
		{
			if (fahrt.FK_Behandlung == beh.Oid)
				return fahrt;
		}
		return null;
	}

	public bool Contains(Behandlung beh)
	{
		return (GetFahrt(beh) != null);
	}

	/// <summary>
	/// Only the first matching trip is deleted and saved immediately; any further trips for the
	/// same treatment stay untouched.
	/// </summary>
	internal void DeleteFahrt(Behandlung beh)
	{
		foreach (EAFahrt fahrt in this)
		{
			if (fahrt.FK_Behandlung == beh.Oid)
			{
				fahrt.Delete();
				fahrt.Save();
				break;
			}
		}
	}

	/// <summary>
	/// The journal entry gets the provider's Anwender, not the trip's; the writer is disposed right
	/// after Accept.
	/// </summary>
	private void pWriteFahrtJournal(Tuple<CYRIVOObject, KRLSessionWatchlist.Vorgang> info)
	{
		using (FiskalJournalWriter fiskalJournalWriter = new FiskalJournalWriter(new FahrtJournal((EAFahrt)info.Item1, Anwender, info.Item2)))
		{
			fiskalJournalWriter.Accept();
		}
	}

	/// <summary>
	/// Values are trimmed and blank ones skipped. The first read of Fahrzeuge or Routen builds the
	/// list from the collection, which may already contain the new trip, so the Contains check
	/// prevents a duplicate.
	/// </summary>
	private void pRefreshLists(EAFahrt newFahrt)
	{
		string fz = String.IfNull(newFahrt.Fahrzeug).Trim();
		if (fz != "")
		{
			SortedList<string> fahrzeuge = Fahrzeuge;
			if (!fahrzeuge.Contains(fz))
				fahrzeuge.Add(fz);
		}
		string r = String.IfNull(newFahrt.Route).Trim();
		if (r != "")
		{
			SortedList<string> routen = Routen;
			if (!routen.Contains(r))
				routen.Add(r);
		}
	}

	/// <summary>
	/// Walks from newest to oldest, skipping unsaved trips, and returns the rate of the first trip
	/// with exactly the same vehicle text (a null rate becomes 0.00). For example, PKW trips at
	/// 0.42 and later at 0.50 give 0.50; an empty vehicle or no match gives 0.42.
	/// </summary>
	public decimal KmGeldZuletzt(string fahrzeug)
	{
		if (String.IfNull(fahrzeug) != "")
			for (int i = Count - 1; i >= 0; i--)
				{
					EAFahrt fahrt = Objects[i] as EAFahrt;
					if (!fahrt.IsNew && fahrt.Fahrzeug == fahrzeug)
						return fahrt.KmGeld ?? 0.00M;
				}
		return 0.42M;
	}

	/// <summary>
	/// Same backward walk, matched on distance: returns the route of the newest saved trip with
	/// exactly km kilometres, or "" if none.
	/// </summary>
	public string RouteZuletzt(int km)
	{
		for (int i = Count - 1; i >= 0; i--)
		{
			EAFahrt fahrt = Objects[i] as EAFahrt;
			if (!fahrt.IsNew && fahrt.Distanz == km)
				return fahrt.Route;
		}
		return "";
	}

	/// <summary>
	/// Vehicle of the newest saved trip, which may itself be null; "PKW" only when no saved trip
	/// exists.
	/// </summary>
	public string FahrzeugZuletzt
	{
		get
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				EAFahrt fahrt = Objects[i] as EAFahrt;
				if (!fahrt.IsNew)
					return fahrt.Fahrzeug;
			}
			return "PKW";
		}
	}

	/// <summary>
	/// The list is rebuilt from the collection only while it is empty. "PKW" is added if it is
	/// still empty, so the returned list is never empty, and once "PKW" is added no rebuild
	/// happens.
	/// </summary>
	public SortedList<string> Fahrzeuge
	{
		get
		{
			if (_Fahrzeuge.Count == 0)
			{
				foreach (EAFahrt fahrt in this)
				{
					if (!_Fahrzeuge.Contains(fahrt.Fahrzeug))
						_Fahrzeuge.Add(fahrt.Fahrzeug);
				}
			}
			if (_Fahrzeuge.Count == 0)
				_Fahrzeuge.Add("PKW");

			return _Fahrzeuge;
		}
	}

	/// <summary>
	/// Built once from all trips; afterwards it grows only through pRefreshLists.
	/// </summary>
	public SortedList<string> Routen
	{
		get
		{
			if (_Routen == null)
			{
				_Routen = new SortedList<string>(StringComparer.CurrentCulture);

				foreach (EAFahrt fahrt in this)
				{
					if (!_Routen.Contains(fahrt.Route))
						_Routen.Add(fahrt.Route);
				}
			}
			return _Routen;
		}
	}

	/// <summary>
	/// Earliest Beginn year among non-deleted trips, never later than the current year; with no
	/// trips it is the current year. Beginn must be set on every non-deleted trip.
	/// </summary>
	public int MinYear
	{
		get
		{
			int minYear = DateTime.Today.Year;
			foreach (EAFahrt eaFahrt in this)
			{
				if (eaFahrt.IsDeleted) continue;
				if (eaFahrt.Beginn.Value.Year < minYear)
					minYear = eaFahrt.Beginn.Value.Year;
			}
			return minYear;
		}
	}

	/// <summary>
	/// Latest Ende year among non-deleted trips, which may lie in the future; 0 marks "none found"
	/// and falls back to the current year.
	/// </summary>
	public int MaxYear
	{
		get
		{
			int maxYear = 0;
			foreach (EAFahrt eaFahrt in this)
			{
				if (eaFahrt.IsDeleted) continue;
				if (eaFahrt.Ende.Value.Year > maxYear)
					maxYear = eaFahrt.Ende.Value.Year;
			}
			return (maxYear == 0 ? DateTime.Today.Year : maxYear);
		}
	}

	/// <summary>
	/// Covers the whole year from 1 January 00:00 to 31 December 23:59:59; both bounds are later
	/// applied to Beginn only.
	/// </summary>
	public string ToString(int year, string separation = ";")
	{
		return ToString(new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59), separation);
	}

	public string ToString(DateTime startDatum, DateTime endDatum, string separation = ";")
	{
		if (startDatum > endDatum)
			Numeric.Switch(ref startDatum, ref endDatum);

		List<CriteriaOperator> list = new List<CriteriaOperator>();
		CriteriaOperator criterium;

		// Filter earlyer as [startDatum]
		if (startDatum > DateTime.MinValue)
		{
			criterium = new BinaryOperator("Beginn", startDatum, BinaryOperatorType.GreaterOrEqual);
			list.Add(criterium);
		}

		// Filter later as [endDatum]
		if (endDatum > DateTime.MinValue)
		{
			criterium = new BinaryOperator("Beginn", endDatum, BinaryOperatorType.LessOrEqual);
			list.Add(criterium);
		}

		return ToString(GroupOperator.Combine(GroupOperatorType.And, list), separation);
	}

	public string ToString(CriteriaOperator criteria, string separation = ";")
	{
		// The filter runs over this provider's own trips, and the copy is sorted by Beginn again
		// so rows appear oldest first.
		XPCollection<EAFahrt> filteredFahrten = new XPCollection<EAFahrt>(this, criteria);
		filteredFahrten.Sorting = new SortingCollection(new SortProperty[] { new SortProperty("Beginn", DevExpress.Xpo.DB.SortingDirection.Ascending) });

		JoinList<string> csvFahrten = new JoinList<string>();
		// The header's semicolons are swapped for the chosen separator so header and rows use the
		// same delimiter.
		csvFahrten.Add("Typ;Start;Ende;Zweck;Fahrzeug;Route;Km;KmGeld;Von;Bis;Diät;Betrag;Steuer;Steuer (in Prozent);Betrag (Brutto)".Replace(";", separation));

		for (int i = 0; i < filteredFahrten.Count; i++)
		{
			EAFahrt fahrt = filteredFahrten[i];
			JoinList<string> line = new JoinList<string>();
			line.Add("Ausgabe (Fahrtkosten)");
			line.Add(fahrt.Beginn.Value.ToShortDateString());
			line.Add(fahrt.Ende.Value.ToShortDateString());
			// Free-text fields have the separator replaced by a space so a value cannot split into
			// extra columns.
			line.Add(String.IfNull(fahrt.Fahrtzweck).Replace(separation, " "));
			line.Add(String.IfNull(fahrt.Fahrzeug).Replace(separation, " "));
			line.Add(String.IfNull(fahrt.Route).Replace(separation, " "));
			line.Add(fahrt.Distanz.Value.ToString("#0"));
			line.Add(Numeric.FormatDecimalAT(fahrt.KmGeld.Value, 2, MidpointRounding.AwayFromZero));
			line.Add(fahrt.Beginn.Value.ToShortTimeString());
			line.Add(fahrt.Ende.Value.ToShortTimeString());
			// Amounts are written as negative expenses. For example, 20 km at 0.42 with no
			// Tagesgeld gives GesamtBetrag 8.40, exported as -8.40 in Numeric.FormatDecimalAT
			// form; tax columns are fixed at zero, so gross equals net.
			line.Add(Numeric.FormatDecimalAT(decimal.Negate(fahrt.Tagesgeld.GetValueOrDefault()), 2, MidpointRounding.AwayFromZero));
			string gesamptBetrag = Numeric.FormatDecimalAT(decimal.Negate(fahrt.GesamtBetrag.Value), 2, MidpointRounding.AwayFromZero);
			line.Add(gesamptBetrag);
			line.Add("0,00"); // Steuer
			line.Add("0,00"); // Steuer (in Prozent)
			line.Add(gesamptBetrag); // Betrag (Brutto)
			csvFahrten.Add(line.Join(separation));
		}

		// With no matching trips the output is the header followed by a single notice line.
		if (filteredFahrten.Count == 0)
			csvFahrten.Add("Keine Fahrten vorhanden!");

		return csvFahrten.Join(Environment.NewLine);
	}
	#endregion

}

[Indices("Anwender", "FK_Behandlung", "Beginn")]
public class EAFahrt : CYRIVOObject
{

	#region Initialization / Termination

	protected EAFahrt(Session session) : base(session)
	{
		// Distanz may not be null and must pass the minimum-integer validation, whose message asks
		// for the trip length.
		Property("Distanz").Nullable = false;
		Property("Distanz").Validation("ValidationIntMin").ErrorText = "Die Weglänge muss angegeben werden";
	}

	[Association] [Persistent("FK_Anwender")]
	public Anwender Anwender
	{
		get { return GetParent<Anwender>(); }
		// Only a new, non-loading, non-deleted object re-fetches the user in its own session;
		// loaded or saved objects keep the instance as passed.
		private set
		{
			if (!IsLoading && !IsDeleted && value != null && IsNew)
			{
				// if this is not done, an Anwender instance which exists in another session is used
				// causing trouble with ValidationIntMin. Apparently this does not occur at startup.
				value = Factory.XPO.GetEOByKey<Anwender>(Session, value.Oid);
			}

			SetParent(value);
		}
	}

	/// <summary>
	/// Sets the user only once, on a new object that has none yet; later calls are ignored, so the
	/// Behandlung setter cannot override a user already set by the provider.
	/// </summary>
	internal void SetAnwender(Anwender anwender)
	{ 
		if (IsLoading || !IsNew || Anwender != null)
			return;
		
		Anwender = anwender;
	}

	private Behandlung _Behandlung;
	[NonPersistent]
	public Behandlung Behandlung
	{
		get
		{
			// The treatment is loaded lazily by key and cached; a key of 0 means the trip belongs
			// to no treatment.
			if (_Behandlung == null && FK_Behandlung > 0)
			{
				_Behandlung = Factory.XPO.GetEOByKey<Behandlung>(Session, FK_Behandlung);
			}
			
			return _Behandlung;
		}

		internal set
		{
			// Has effect only on unsaved trips; on saved ones the assignment is silently dropped.
			// A non-null value needs Serie and Patient, and its purpose can be written because the
			// trip is still new.
			if (IsNew)
			{
				FK_Behandlung = (value == null ? 0 : value.Oid);
				if (value != null)
				{
					SetAnwender(value.Anwender);
					Ende = Beginn = value.Datum;
					Fahrtzweck = "HB-PatNr: " + value.Serie.Patient.Oid;
					Anmerkung = "HB " + value.Serie.Patient.FullName;
				}
			}
		}
	}

	[Persistent] public int FK_Behandlung
	{
		// Persistenz für Fahrten die zuerst sind (vor der Behandlung)
		get { return GetPropertyValue<int>("FK_Behandlung"); }
		private set
		{
			// Outside loading the key is write-once: once it is positive, later sets are ignored,
			// while 0 may still be replaced.
			if (!IsLoading && GetPropertyValue<int>("FK_Behandlung") > 0)
				return;		// Enter FK_Behandlung once only

			SetPropertyValue<int>("FK_Behandlung", value);
		}
	}

	/// <summary>
	/// Shared by both date setters so that filling one date from the other does not bounce back.
	/// Setting Beginn on a trip without Ende copies the value to Ende, and the nested Ende setter
	/// sees the flag and stops. The value itself is always stored before the flag is checked.
	/// </summary>
	private bool _DateSetting = false;
	public DateTime? Beginn { get { return GetValue<DateTime?, Beginn>(); }
		set
		{
			try
			{
				SetValue<Beginn>(value);
				if (_DateSetting) return;

				_DateSetting = true;
				if (!IsLoading)
				{
					// Wenn Fahrtende noch nicht angegeben wurde, Fahrtende auf gleiches Datum setzen
					if (!Ende.HasValue)
					{
						Ende = value;
					}
				}
			}
			finally
			{
				_DateSetting = false;
			}
		}
	}

	public DateTime? Ende { get { return GetValue<DateTime?, Ende>(); }
		set
		{
			try
			{
				SetValue<Ende>(value);
				if (_DateSetting) return;

				_DateSetting = true;
				if (!IsLoading)
				{
					// Wenn Fahrtbeginn noch nicht angegeben wurde, Fahrtbeginn auf gleiches Datum setzen
					if (!Beginn.HasValue)
					{
						Beginn = value;
					}
				}
			}
			finally
			{
				_DateSetting = false;
			}
		}
	}

	[Size(50)]
	public string Route { get { return GetValue<string, Route>(); } set { SetValue<Route>(value); } }

	public int? Distanz { get { return GetValue<int?, Distanz>(); } set { SetValue<Distanz>(value); } }

	public decimal? KmGeld { get { return GetValue<decimal?, KmGeld>(); } set { SetValue<KmGeld>(value); } }

	public decimal? Tagesgeld { get { return GetValue<decimal?, Tagesgeld>(); } set { SetValue<Tagesgeld>(value); } }

	/// <summary>
	/// Only OnPropertyChanged writes this total; callers cannot set it.
	/// </summary>
	[Persistent] public decimal? GesamtBetrag { get { return GetValue<decimal?, GesamtBetrag>(); } private set { SetValue<GesamtBetrag>(value); } }

	[Size(15)]
	public string Fahrzeug { get { return GetValue<string, Fahrzeug>(); } set { SetValue<Fahrzeug>(value); } }

	[Size(50)]
	public string Fahrtzweck { get { return GetValue<string, Fahrtzweck>(); } set { SetValue<Fahrtzweck>(value); } }

	[Size(255)]
	public string Anmerkung { get { return GetValue<string, Anmerkung>(); } set { SetValue<Anmerkung>(value); } }

	/// <summary>
	/// A trip counts as closed when its Beginn year is at or before the last closed year
	/// FinanzMinister reports for the user; a trip without Beginn is never closed.
	/// </summary>
	public bool IsAbgeschlossen
	{
		get
		{
			if (!Beginn.HasValue)
				return false;

			return (Beginn.GetValueOrDefault().Year <= FinanzMinister.Finanz.GetAbgeschlossenerJahrgang(Anwender));
		}
	}

	public bool IsHB
	{
		get { return (FK_Behandlung > 0); }
	}

	/// <summary>
	/// Each read builds a new wrapper, or returns null once the trip is disposed; assignments are
	/// discarded.
	/// </summary>
	[NonPersistent]
	public EAFahrtEditValue EditValue
	{
		get { return (!Disposed) ? new EAFahrtEditValue(this) : null; }
		set {  }
	}
	
	/// <summary>
	/// For Fahrtzweck the decision depends only on state: a saved treatment trip returns true, a
	/// new or non-treatment trip returns false, whatever newValue is.
	/// </summary>
	protected override bool CancelPropertyChanging(string propertyName, Object newValue)
	{
		if (propertyName == "Fahrtzweck")
			return (IsHB && !IsNew);	//HB Fahrt bei neuer Behandlung veränderbar, bei gespeicherter Behandlung nicht veränderbar
		else
			return base.CancelPropertyChanging(propertyName, newValue); //standard
	}

	/// <summary>
	/// Missing values count as zero. For example, 35 km at 0.42 plus 26.40 Tagesgeld gives 14.70 +
	/// 26.40 = 41.10.
	/// </summary>
	protected override void OnPropertyChanged(string propertyName)
	{
		base.OnPropertyChanged(propertyName);
		if (propertyName == "KmGeld" || propertyName == "Distanz" || propertyName == "Tagesgeld")
		{
			GesamtBetrag = Distanz.GetValueOrDefault() * KmGeld.GetValueOrDefault() + Tagesgeld.GetValueOrDefault();
		}
	}

	/// <summary>
	/// A trip in a closed year is not deletable, which also makes the provider's BeforeRemove
	/// handler throw.
	/// </summary>
	public override bool IsDeletable
	{
		get
		{
			if (IsAbgeschlossen)
				return false;	//Der Kassajahrgang ist bereits abgeschlossen und diese Fahrt kann nicht mehr gelöscht werden

			return base.IsDeletable;
		}
	}

	/// <summary>
	/// A treatment trip counts as empty only while it is unsaved and has neither route nor
	/// distance; a saved treatment trip is never empty.
	/// </summary>
	public override bool IsEmpty
	{
		get
		{
			if (!IsHB)
				return base.IsEmpty;
			else
			// Sonderbehandlung bei Fahrten, die mittels HB-Modul bereits während der Behandlungserfassung angelegt wurden.
			{ 
				if (IsNew && Route == null)
				{
					return (!Distanz.HasValue);
				}
				return false;
			}
		}
	}

	#endregion

}

/// <summary>
/// Display and sort wrapper around one trip: it shows start and end times with the daily allowance
/// and orders trips by Beginn.
/// </summary>
public class EAFahrtEditValue : IComparable, IDisposable
{
	private EAFahrtEditValue() : base() { }
	protected internal EAFahrtEditValue(EAFahrt fahrt) : this()
	{
		Fahrt = fahrt;
	}

	#region IDisposable Member

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected bool Disposed { get; private set; }

	/// <summary>
	/// Disposing drops the trip reference, so IsEmpty becomes true; repeated calls change nothing
	/// further.
	/// </summary>
	protected virtual void Dispose(Boolean disposing)
	{
		if (!(Disposed))
		{
			if (disposing)
			{
				Fahrt = null;
			}
		}
		Disposed = true;
	}

	#endregion

	public EAFahrt Fahrt { get; private set; }
	/// <summary>
	/// Returns a new wrapper without a trip on every call.
	/// </summary>
	public static EAFahrtEditValue Empty { get { return new EAFahrtEditValue(); } }
	public bool IsEmpty { get { return (Fahrt == null); } }

	/// <summary>
	/// list sort using Beginn
	/// </summary>
	public int CompareTo(object obj)
	{
		// A trip without Beginn sorts first, and when the other trip lacks Beginn,
		// DateTime.CompareTo on a null object returns 1. Anything other than a wrapper, including
		// null, throws.
		EAFahrtEditValue anotherFahrtEditValue = obj as EAFahrtEditValue;
		if (anotherFahrtEditValue != null)
		{
			if (!Fahrt.Beginn.HasValue)
				return -1;

			return Fahrt.Beginn.Value.CompareTo(anotherFahrtEditValue.Fahrt.Beginn);
		}
		else
			throw new ArgumentException("Fremdes Object: " + obj);
	}

	/// <summary>
	/// returns [Beginn-Ende € Tagesgeld]
	/// </summary>
	public override string ToString()
	{
		// The text is empty when both times fall in the first minute of the day and Tagesgeld is
		// below 0.01. Otherwise it looks like "08:00-17:30 € " followed by the allowance formatted
		// by Numeric.FormatDecimalAT.
		if (IsEmpty)
			return "";

		if (Fahrt.Beginn.GetValueOrDefault().TimeOfDay.TotalMinutes < 1 // beginn um 00:00
			&& Fahrt.Ende.GetValueOrDefault().TimeOfDay.TotalMinutes  < 1 // ende um 00:00
			&& Fahrt.Tagesgeld.GetValueOrDefault() < 0.01M) // kein Tagesgeld
			return "";
		else
			return string.Format("{0}-{1} € {2}", Fahrt.Beginn.GetValueOrDefault().ToShortTimeString(), Fahrt.Ende.GetValueOrDefault().ToShortTimeString(), Numeric.FormatDecimalAT(Fahrt.Tagesgeld.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero));
	}
}

/// <summary>
/// Per-user route template that holds a route name and its distance. Unlike EAFahrt, its user
/// setter is public.
/// </summary>
[Indices("Anwender")]
public class EARouteVorlage : CYRIVOObject
{

	#region Initialization / Termination

	protected EARouteVorlage(Session session) : base(session) { }

	[Association] [Persistent("FK_Anwender")]
	public Anwender Anwender
	{
		get { return GetParent<Anwender>(); }
		set
		{
			if (!IsLoading && !IsDeleted && value != null && IsNew)
			{
				// if this is not done, an Anwender instance which exists in another session is used
				// causing trouble with ValidationIntMin. Apparently this does not occur at startup.
				value = Factory.XPO.GetEOByKey<Anwender>(Session, value.Oid);
			}

			SetParent(value);
		}
	}

	[Size(50)]
	public string Route { get { return GetValue<string, Route>(); } set { SetValue<Route>(value); } }

	public int? Distanz { get { return GetValue<int?, Distanz>(); } set { SetValue<Distanz>(value); } }

	#endregion

}

#region PropertyClasses

/// <summary>
/// Property types attach validation and German error texts to the EAFahrt fields of the same name;
/// purpose, route and vehicle must not be empty.
/// </summary>
public class Fahrtzweck : PropertyBaseString
{
	protected Fahrtzweck() : base() { AddValidation("ValidationStringNotEmpty").ErrorText = "Der Zweck der Fahrt muss angegeben werden"; }
}

public class Route : PropertyBaseString
{
	protected Route() : base() { AddValidation("ValidationStringNotEmpty").ErrorText = "Die Route der Fahrt muss angegeben werden"; }
}

// Fortbewegungsmittel: "PKW", "Fahrrad"
public class Fahrzeug : PropertyBaseString
{
	/// <summary>
	/// Any non-empty vehicle text passes validation; "PKW" is only the default used by the
	/// provider.
	/// </summary>
	protected Fahrzeug() : base() { AddValidation("ValidationStringNotEmpty").ErrorText = "Das zur Fahrt verwendete Fortbewegungsmittel (PKW, Fahrrad, etc..) muss angegeben werden"; }
}

/// <summary>
/// Km rate takes its validation from Betrag unchanged.
/// </summary>
public class KmGeld : Betrag
{
	public KmGeld() : base() {}
}

public class Tagesgeld : PropertyBaseDecimal
{
	/// <summary>
	/// Daily allowance uses the minimum-decimal validation, whose message rejects negative amounts.
	/// </summary>
	protected Tagesgeld() : base() { AddValidation("ValidationDecimalMin").ErrorText = "Das Tagesgeld kann kein negativer Betrag sein"; }
}
#endregion



}
