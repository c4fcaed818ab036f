/*
 * Presents one service booking as a journal entry: user, date and patient come from the treatment,
 * the amount and text from the service and the recorded change. Fields that do not apply return
 * fixed zeros or "-".
 */
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Prototyp einer JournalEintrag für eine EBMLeistung BUCHUNG. 
	/// NICHT FÜR GEBÜHRENORDNUNG!
	/// </summary>
	class LeistungJournal : IEABusiness
	{
		Leistung _Leistung;
		Behandlung _Behandlung;
		KRLSessionWatchlist.Vorgang _Vorgang;

		public LeistungJournal(Leistung leistung, Behandlung behandlung, KRLSessionWatchlist.Vorgang vorgang)
		{
			_Leistung = leistung;
			_Behandlung = behandlung;
			_Vorgang = vorgang;
		}
		#region IEABusiness Members

		public Anwender Anwender
		{
			get { return _Behandlung.Anwender; }
		}
		public DateTime? Datum
		{
			get { return _Behandlung.Datum; }
		}
		public Int32? PatientNr
		{
			// Null-checked at each step, unlike Anwender and Datum, which read _Behandlung
			// directly.
			get { return _Behandlung == null || _Behandlung.Serie == null || _Behandlung.Serie.Patient == null ? null : (Int32?)_Behandlung.Serie.Patient.Oid; }
		}
		public string FormatedRechnNr
		{
			get { return "-"; }
		}
		public Int32? Belegerteilung
		{
			get { return 0; }
		}
		public Int32? Buchungskreis
		{
			get { return 0; }
		}
		public Int32? BuchungNr
		{
			get { return 0; }
		}
		public Decimal? GesamtBetrag
		{
			get 
			{
				// Amount follows the change type: a change gives the difference, a deletion the
				// negated total (30 becomes -30), and a new entry the full total.
				if (_Vorgang == KRLSessionWatchlist.Vorgang.Changed)
					return _Leistung.Differenzbetrag;
				else if (_Vorgang == KRLSessionWatchlist.Vorgang.Deleted)
					return Decimal.Negate(_Leistung.GesamtBetrag);
				return _Leistung.GesamtBetrag; 
			}
		}
		public string Vorgang
		{
			// Uses the enum name, giving for example "Leistung: Deleted".
			get { return "Leistung: " + _Vorgang; }
		}

		public string Beleg
		{
			get { return String.Format("{0}x{1}", _Leistung.Anzahl, _Leistung.LPosEditValue.ShortName); }
		}

		#endregion
	}
}
