/*
 * Persists one row of a user's fiscal journal through XPO. Each value is a plain field written
 * with SetPropertyValue, and every setter is internal, so only code in this assembly fills a row.
 * The row hangs off an Anwender through an association, and the index on user and journal number
 * supports reading each user's journal in order. IsDeletable always returns false.
 */
using System;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Eine Zeile des Fiskaljournals eines Anwenders, fortlaufend nummeriert (JournalNr); geschrieben nur
	/// vom FiskalJournalWriter. Sie hält fest, was war: ihre Werte sind einfache Felder ohne Prüfung (auch die,
	/// deren Namen Eigenschaften der Rechnungen mit Prüfungen tragen).
	/// </summary>
	[Indices("Anwender", "JournalNr")]
	public class EAFiskalJournal : CYRIVOObject
	{
		/// <summary>
		/// These private fields carry the column names, and the public properties reach them
		/// through PersistentAlias; the short name is limited to two characters.
		/// </summary>
		[Persistent("ShortName"), Size(2)]
		private string _ShortName;
		[Persistent("Datum")]
		private DateTime? _Datum;
		[Persistent("FormatedRechnNr")]
		private string _FormatedRechnNr;
		[Persistent("Belegerteilung")]
		private int? _Belegerteilung;
		[Persistent("Buchungskreis")]
		private int? _Buchungskreis;
		[Persistent("BuchungNr")]
		private int? _BuchungNr;
		[Persistent("GesamtBetrag")]
		private decimal? _GesamtBetrag;

		/// <summary>
		/// These four are mapped through their properties' Persistent attributes instead, so the
		/// property names are the column names; Vorgang holds up to 100 characters, Beleg any
		/// length.
		/// </summary>
		private string _Vorgang;
		private string _Beleg;
		private int? _PatientNr;
		private int _JournalNr;

		protected EAFiskalJournal(Session session) : base(session) { }

		[Association, Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get { return GetParent<Anwender>(); }
			// While loading, the value is taken as given; otherwise the user is looked up again by
			// its Oid in this row's own session before it is linked.
			internal set { SetParent<Anwender>(value == null || IsLoading ? value : Factory.XPO.GetEOByKey<Anwender>(Session, value.Oid)); }
		}

		[PersistentAlias("_ShortName")]
		public string ShortName
		{
			get { return _ShortName; }
			// The name passed is the field's name, the same name the PersistentAlias above points
			// to.
			internal set { SetPropertyValue("_ShortName", ref _ShortName, value); }
		}

		[PersistentAlias("_Datum")]
		public DateTime? Datum
		{
			get { return _Datum; }
			internal set { SetPropertyValue("_Datum", ref _Datum, value); }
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

		[PersistentAlias("_FormatedRechnNr")]
		public string FormatedRechnNr
		{
			get { return _FormatedRechnNr; }
			internal set { SetPropertyValue("_FormatedRechnNr", ref _FormatedRechnNr, value); }
		}

		[PersistentAlias("_Belegerteilung")]
		public int? Belegerteilung
		{
			get { return _Belegerteilung; }
			internal set { SetPropertyValue("_Belegerteilung", ref _Belegerteilung, value); }
		}

		[PersistentAlias("_Buchungskreis")]
		public int? Buchungskreis
		{
			get { return _Buchungskreis; }
			internal set { SetPropertyValue("_Buchungskreis", ref _Buchungskreis, value); }
		}

		[PersistentAlias("_BuchungNr")]
		public int? BuchungNr
		{
			get { return _BuchungNr; }
			internal set { SetPropertyValue("_BuchungNr", ref _BuchungNr, value); }
		}

		[PersistentAlias("_GesamtBetrag")]
		public decimal? GesamtBetrag
		{
			get { return _GesamtBetrag; }
			internal set { SetPropertyValue("_GesamtBetrag", ref _GesamtBetrag, value); }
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
