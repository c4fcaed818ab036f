using System;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Eine Zeile des Fiskaljournals eines Anwenders, fortlaufend nummeriert (JournalNr); geschrieben nur
	/// vom FiskalJournalWriter.
	/// </summary>
	[Indices("Anwender", "JournalNr")]
	public class EAFiskalJournal : CYRIVOObject
	{
		private string _Vorgang;
		private string _Beleg;
		private int? _PatientNr;
		private int _JournalNr;

		protected EAFiskalJournal(Session session) : base(session) { }

		[Association, Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get { return GetParent<Anwender>(); }
			internal set { SetParent<Anwender>(value == null || IsLoading ? value : Factory.XPO.GetEOByKey<Anwender>(Session, value.Oid)); }
		}

		[Size(2)]
		public string ShortName
		{
			get { return GetValue<string, ShortName>(); }
			internal set { SetValue<ShortName>(value); }
		}

		public DateTime? Datum
		{
			get { return GetValue<DateTime?, Datum>(); }
			internal set { SetValue<Datum>(value); }
		}

		[Persistent, Size(100)]
		public string Vorgang
		{
			get { return _Vorgang; }
			internal set { SetPropertyValue("Vorgang", ref _Vorgang, value); }
		}

		[Persistent, Size(SizeAttribute.Unlimited)]
		public string Beleg
		{
			get { return _Beleg; }
			internal set { SetPropertyValue("Beleg", ref _Beleg, value); }
		}

		[Persistent]
		public int? PatientNr
		{
			get { return _PatientNr; }
			internal set { SetPropertyValue("PatientNr", ref _PatientNr, value); }
		}

		public string FormatedRechnNr
		{
			get { return GetValue<string, FormatedRechnNr>(); }
			internal set { SetValue<FormatedRechnNr>(value); }
		}

		public int? Belegerteilung
		{
			get { return GetValue<int?, Belegerteilung>(); }
			internal set { SetValue<Belegerteilung>(value); }
		}

		public int? Buchungskreis
		{
			get { return GetValue<int?, Buchungskreis>(); }
			internal set { SetValue<Buchungskreis>(value); }
		}

		public int? BuchungNr
		{
			get { return GetValue<int?, BuchungNr>(); }
			internal set { SetValue<BuchungNr>(value); }
		}

		public decimal? GesamtBetrag
		{
			get { return GetValue<decimal?, GesamtBetrag>(); }
			internal set { SetValue<GesamtBetrag>(value); }
		}

		[Persistent]
		public int JournalNr
		{
			get { return _JournalNr; }
			internal set { SetPropertyValue("JournalNr", ref _JournalNr, value); }
		}

		/// <summary>
		/// Das Journal wird nur ergänzt, nie geändert oder gelöscht.
		/// </summary>
		public override bool IsDeletable
		{
			get { return false; }
		}
	}
}
