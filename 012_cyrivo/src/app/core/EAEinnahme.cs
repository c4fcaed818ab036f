/*
 * Models an income entry tied to an EARechnung and its Anwender, with the paid date, amount,
 * account code, posting and reversal markers as stored values. Once Gebucht reports a posted
 * state, the booking setters drop writes unless the object is loading. A planned paid date is kept
 * outside the stored values, with its own dirty flag that UnDoAll, IsDirty and OnSaved fold into
 * the base change tracking. BringToBook copies the planned date in, commits a new or uncommitted
 * invoice with BezahltAm cleared for that moment, then hands the entry to FinanzMinister.Finanz.
 * The value classes at the end supply the validations that GetValue and SetValue use.
 */
using System;
using cyrivo.repository.session;
using cyrivo.xpo;
using cyrivo.xpo.validation;
using cyrivo.helper;
using DevExpress.Xpo;
using cyrivo.repository;
using cyrivo.repository.sub;

namespace cyrivo.app.core
{
	[Indices( "EARechnung", "Anwender", "BezahltAm")]
	public class EAEinnahme: CYRIVOObject, IBelegOrder, IEABuchung
	{
		/// <summary>
		/// Validators are registered by class name; Betrag gets its own error text for a zero
		/// amount.
		/// </summary>
		protected EAEinnahme( Session session) : base(session)
		{
			// NOTE: richtig ist eigentlich "bezahlt >= datum"
			AddValidation( "BezahltAm", typeof( ValidationBezahltDatumMin).Name);
			AddValidation( "BezahltAm", typeof( ValidationBezahltAndZahlart).Name);
			AddValidation( "Kontierung", typeof( ValidationStringIsMemberKonto).Name);
			AddValidation( "Betrag", typeof( ValidationDecimalNotZero).Name).ErrorText= "Es muss ein Rechnungsbetrag angegeben werden";
		}

		protected override void OnUnDoStackCreated()
		{
			base.OnUnDoStackCreated();

			// Only new entries get the default account code 4000; loaded ones keep their stored
			// code.
			if( IsNew) Kontierung= "4000";
		}

		[Association]
		[Persistent("FK_EARechnung")]
		public EARechnung EARechnung
		{
			get { return GetParent<EARechnung>(); }
			private set
			{
				// The invoice can only be assigned while loading, on a new entry or on a deleted
				// one; other assignments are silently ignored.
				if( IsLoading || IsDeleted || IsNew) SetParent<EARechnung>( value);
			}
		}


		[Association]
		[Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get
			{
				Anwender a= GetParent<Anwender>();

				// With no stored user, the invoice's user is written back through the private
				// setter, which only keeps it when loading, new or deleted; the fetched value is
				// returned either way.
				if( a==null) Anwender= a= EARechnung.Anwender;
				return a;
			}
			private set
			{
				if( IsLoading || IsDeleted || IsNew) SetParent<Anwender>( value);
			}
		}

		[Persistent()]
		public int? BuchungNr
		{
			get { return GetValue<int?, BuchungNr>(); }
			set
			{
				// After posting, changes are dropped silently except while loading; Betrag,
				// BezahltAm and Kontierung follow the same rule.
				if( IsLoading || !Gebucht) SetValue<BuchungNr>( value);
			}
		}

		[NonPersistent()]
		public string Bezeichnung
		{
			// Not stored here: reads and writes go to the invoice, giving an empty string without
			// one and ignoring writes while loading.
			get { return EARechnung== null? "": EARechnung.Bezeichnung;}
			set
			{
				if( !IsLoading && EARechnung!=null) EARechnung.Bezeichnung= value;
			}
		}

		//gesamt
		[Persistent()]
		public decimal? Betrag
		{
			get { return GetValue<decimal?, Betrag>(); }
			internal set
			{
				if( IsLoading || !Gebucht) SetValue<Betrag>( value);
			}
		}

		[Persistent()]
		public DateTime? BezahltAm
		{
			get { return GetValue<DateTime?, BezahltAm>();}
			private set
			{
				if( IsLoading || !Gebucht) SetValue<BezahltAm>( value);
			}
		}

		/// <summary>
		/// Holds the planned paid date outside the stored values; the Original field keeps the
		/// value seen while loading so a change can be compared and undone.
		/// </summary>
		DateTime _BezahltdatumPlan;
		DateTime _BezahltdatumPlanOriginal;
		public DateTime BezahltdatumPlan
		{
			get
			{
				return _BezahltdatumPlan;
			}
			set
			{
				// Dirty is recomputed against the loaded value on every set, so going back clears
				// it: loaded day 1, set day 5 gives dirty, set day 1 again gives clean.
				if( !IsLoading) _IsDirty= (value!= _BezahltdatumPlanOriginal);
				SetPropertyValue( "BezahltdatumPlan", ref _BezahltdatumPlan, value);
				// Only a value set during loading becomes the baseline.
				if( IsLoading) _BezahltdatumPlanOriginal= value;
			}
		}

		bool _IsDirty;
		public override void UnDoAll()
		{
			if( _IsDirty)
			{
				// The setter recomputes _IsDirty as false when the original is restored; the base
				// undo then runs and the flag is cleared again.
				BezahltdatumPlan= _BezahltdatumPlanOriginal;
			}
			base.UnDoAll();
			_IsDirty= false;
		}

		/// <summary>
		/// Die Kennzeichnung der Kasse als Bar.
		/// </summary>
		[Persistent()]
		public int? Buchungskreis
		{
			get { return GetValue<int?, Buchungskreis>(); }
			internal set
			{
				// The cash marker can only be set while loading or on a new entry.
				if( IsLoading || IsNew) SetValue<Buchungskreis>( value);
			}
		}

		[Size( 4)]
		public string Kontierung
		{
			get { return GetValue<string, Kontierung>(); }
			set
			{
				if( IsLoading || !Gebucht) SetValue<Kontierung>( value);
			}
		}

		public DateTime? GebuchtAm
		{
			get { return GetValue<DateTime?, GebuchtAm>();}
			set { SetValue<GebuchtAm>( value);}
		}

		[Persistent()]
		public int? StornoNr
		{
			get { return GetValue<int?, StornoNr>();}
			private set { SetValue<StornoNr>( value);}
		}

		[Persistent()]
		public DateTime? StorniertAm
		{
			get { return GetValue<DateTime?, StorniertAm>();}
			private set { SetValue<StorniertAm>( value);}
		}

		[Size( 255)]
		public string Anmerkung
		{
			get { return GetValue<string, Anmerkung>();}
			set { SetValue<Anmerkung>( value);}
		}

		[Size( 20)]
		public string BelegNr
		{
			get { return GetValue<string, BelegNr>();}
			set { SetValue<BelegNr>( value);}
		}

		public bool Bar
		{
			// A null marker means not cash.
			get { return Buchungskreis.HasValue? Buchungskreis.Value==(int)Zahlart.Bar: false;}
		}

		public bool Bezahlt
		{
			// Paid only for a date after DateTime.MinValue that is not an unsaved edit, and never
			// when deleted; Storniert and Gebucht use the same test.
			get { return !IsDeleted && BezahltAm.GetValueOrDefault( DateTime.MinValue)>DateTime.MinValue && !this["BezahltAm"].IsDirty;}
		}

		public bool Storniert
		{
			get { return StorniertAm.GetValueOrDefault( DateTime.MinValue)>DateTime.MinValue && !this["StorniertAm"].IsDirty;}
		}

		public bool Gebucht
		{
			// An unsaved GebuchtAm does not count, so setting it does not lock the other setters
			// until it is saved.
			get { return !IsDeleted && GebuchtAm.GetValueOrDefault( DateTime.MinValue)>DateTime.MinValue && !this["GebuchtAm"].IsDirty;}
		}

		public string FormatedRechnNr
		{
			get { return EARechnung==null? "": EARechnung.FormatedRechnNr;}
		}

		public DateTime AusgestelltAm
		{
			// Falls back to DateTime.MinValue when there is no invoice or it has no date.
			get { return EARechnung==null || !EARechnung.Datum.HasValue? DateTime.MinValue: EARechnung.Datum.Value;}
		}

		public DateTime Zahlungsfrist
		{
			get
			{
				// Only EAHonorar and EAMahnung invoices carry a deadline; any other kind or a
				// missing deadline yields DateTime.MinValue.
				if( IsHN) return ((EAHonorar)EARechnung).Zahlungsfrist.GetValueOrDefault( DateTime.MinValue);
				if( IsMahnung) return ((EAMahnung)EARechnung).Zahlungsfrist.GetValueOrDefault( DateTime.MinValue);

				return DateTime.MinValue;
			}
		}

		public bool IsHN
		{
			get {return EARechnung is EAHonorar;}
		}

		public bool IsTZR
		{
			get {return EARechnung is EATZRechnung;}
		}

		public bool IsMahnung
		{
			get {return EARechnung is EAMahnung;}
		}

		public bool IsSonstHN
		{
			get {return EARechnung is EASonstHonorar;}
		}

		public bool IsVPHN
		{
			get {return false;}
		}

		public bool IsStorno
		{
			get {return EARechnung is EAStorno;}
		}
		
		public bool IsStornoPatHN
		{
			get
			{
				EAStorno s= EARechnung as EAStorno;
				if( s==null) return false;

				EARechnung hn= s.EARechnung;
				// True when the reversed invoice is an EAHonorar, EATZRechnung or EAMahnung;
				// reversed EASonstHonorar invoices are reported by IsStornoSonstHN instead.
				return hn is EAHonorar || hn is EATZRechnung || hn is EAMahnung;
			}
		}

		public bool IsStornoSonstHN
		{
			get
			{
				EAStorno s= EARechnung as EAStorno;
				return s==null? false: s.EARechnung is EASonstHonorar;
			}
		}

		public bool IsAbgeschlossen
		{
			get
			{
				// Compares the paid year with the user's closed year; an unset paid date gives
				// year 1, which is at or below any closed year, so a posted entry without a date
				// counts as closed.
				return Gebucht && BezahltAm.GetValueOrDefault().Year<=FinanzMinister.Finanz.GetAbgeschlossenerJahrgang( Anwender);
			}
		}

		[NonPersistent()]
		public EABuchungEditValue EditValue
		{
			get
			{
				// Builds a new wrapper on every read, or null after disposal; the setter ignores
				// assignments.
				return Disposed? null: new EABuchungEditValue( this);
			}
			set {}
		}

		public void BringToBook()
		{
			// Nothing happens for an entry that is already posted.
			if( Gebucht) return;

			// A planned date after DateTime.MinValue replaces the stored paid date before posting.
			if( BezahltdatumPlan>DateTime.MinValue)
			{
				BezahltAm= BezahltdatumPlan;
			}
			// Keeps the paid date so it can be hidden during the invoice commit and restored
			// afterwards.
			DateTime bezahlt= BezahltAm.GetValueOrDefault();

			if( IsSonstHN)
			{
				EASonstHonorar sonstHN= EARechnung as EASonstHonorar;

				// An EASonstHonorar is committed only when valid and not yet committed; the
				// finally block puts the paid date back even if Commit throws.
				if( sonstHN.IsValid && !sonstHN.Commited)
				{
					try
					{
						if(  bezahlt>DateTime.MinValue) BezahltAm= null;
						FinanzMinister.Finanz.Commit( sonstHN as EASonstHonorar);
					}
					finally
					{
						// es könnte eine Ausnahme geschmissen worden sein!
						if( bezahlt>DateTime.MinValue) BezahltAm= bezahlt;
					}
				}
			}
			else if( IsNew)
			{
				// A new entry commits its invoice the same way before posting.
				try
				{
					if( bezahlt>DateTime.MinValue) BezahltAm= null;
					FinanzMinister.Finanz.Commit( EARechnung);
				}
				finally
				{
					// es könnte eine Ausnahme geschmissen worden sein!
					if( bezahlt>DateTime.MinValue) BezahltAm= bezahlt;
				}
			}
			// Every call that passes the Gebucht check reaches the posting, whether or not an
			// invoice commit ran.
			FinanzMinister.Finanz.BringToBook( this);
		}

		public void CorrectBezaltDatum( DateTime datum)
		{
			// Returns silently unless the entry is saved, not deleted and posted; the checks below
			// then throw for each refused case.
			if( IsNew || IsDeleted || !Gebucht) return; // beschränkte Gültigkeit!

			if( Storniert) throw new InvalidOperationException( "Stornierte Buchung können nicht korrigiert werden.");
			if( IsAbgeschlossen) throw new InvalidOperationException( "Diese Buchung kann nicht korrigiert werden, da sie zu einem abgeschlossenen Jahrgang gehört.");
			if( !IsHN) throw new InvalidOperationException( "Es dürfen nur Buchung bei Honorarnoten korrigiert werden.");
			// The new date must fall after the closed year, so closed year N rejects any date in
			// year N or earlier.
			if( datum.Year<=FinanzMinister.Finanz.GetAbgeschlossenerJahrgang( Anwender))
			{
				throw new InvalidOperationException( "Die Einnahme kann nicht in einen abgeschlossenen Jahrgang hinein gebucht werden.");
			}

			if( datum>DateTime.Today) throw new InvalidOperationException( "Bezahlt-Datum in der Zukunft ist nicht möglich.");

			// Writes through SetValue directly, because the BezahltAm setter drops changes once
			// the entry is posted.
			SetValue<BezahltAm>( datum);
		}

		public bool CanReverse
		{
			get
			{
				// Beyond these states it needs a year that is still open and an invoice that
				// allows reversal.
				if( IsLoading || IsNew || Storniert) return false;
				return !IsAbgeschlossen && EARechnung.CanReverse;
			}
		}

		internal void ReverseIt( int stornoNr)
		{
			if( !CanReverse) throw new Exception( "Nicht stornierbar!");

			// The number is set first and the timestamp last, so if the invoice reversal throws,
			// StornoNr is already set but StorniertAm is not.
			StornoNr= stornoNr;
			EARechnung.ReverseIt( stornoNr);
			StorniertAm= DateTime.Now;
		}
	
		public EAEinnahme Storno
		{
			get
			{
				EAStorno EAStorno= EARechnung.Storno;

	
				// Null when the invoice has no reversal.
				return EAStorno==null? null: EAStorno.Einnahme;
			}
		}

		#region HN-Mahnung-spezifisches
		[NonPersistent()]
		public int Mahnstufe
		{
			get
			{
				if( IsHN) return ((EAHonorar)EARechnung).GetMahnstufe();
				// An EAMahnung without a stored stage counts as stage 1; other invoice kinds
				// report 0.
				if( IsMahnung) return ((EAMahnung)EARechnung).Mahnstufe.GetValueOrDefault( 1);

				return 0;
			}
		}

		[NonPersistent()]
		public bool CanDun
		{
			get
			{
				// Only saved, unreversed, unpaid entries whose invoice is an EAHonorar can receive
				// a reminder.
				return !IsLoading && !IsNew && !Storniert && !Bezahlt && IsHN;
			}
		}

		[NonPersistent()]
		public bool IsOverdue
		{
			get
			{
				if( IsLoading || IsNew || Storniert || Bezahlt) return false;
	
				if( IsHN)
				{
					EAHonorar eaHN= (EAHonorar)EARechnung;
	
					// Without a reminder stage, the deadline decides, or else the date plus the
					// user's payment term: dated day 1 with 14 days is overdue from day 16. Any
					// reminder stage makes it overdue at once.
					if( eaHN.GetMahnstufe()==0)
					{
						if( eaHN.Zahlungsfrist.HasValue)
						{
							if( eaHN.Zahlungsfrist.Value<DateTime.Today) return true;
						}
						else
						{
							if( eaHN.Datum.Value.AddDays( FinanzMinister.Finanz.GetZahlungsfrist( Anwender))<DateTime.Today) return true;
						}

						return false;
					}
					else
					{
						return true;
					}
				}
				else if( IsMahnung)
				{
					EAMahnung eaM= (EAMahnung)EARechnung;

					if( eaM.Zahlungsfrist.HasValue)
					{
						if( eaM.Zahlungsfrist.Value<DateTime.Today) return true;
					}
					else
					{
						// Without a deadline, EAMahnung uses the user's reminder term instead of
						// the payment term.
						if( eaM.Datum.Value.AddDays( FinanzMinister.Finanz.GetMahnfrist( Anwender))<DateTime.Today) return true;
					}

					return false;
				}
				return false;
			}
		}
		#endregion

		public override bool IsEmpty
		{
			// An entry counts as empty whenever it is not persistable.
			get { return !Persistable;}
		}

		public override bool IsDirty
		{
			get
			{
 				// Adds the planned-date change, which the base tracking does not see.
 				return _IsDirty || base.IsDirty;
			}
		}

		// IEABuchung
		int IEABuchung.Oid
		{
			get{ return base.Oid;}
		}

		protected override void OnSaved()
		{
			base.OnSaved();
			// After a save, the planned-date change no longer counts as dirty.
			_IsDirty= false;
		}
	}

	/// <summary>
	/// Value class named in GetValue/SetValue; like StornoNr it requires at least 1.
	/// </summary>
	public class BuchungNr: PropertyBaseInt
	{
		protected BuchungNr()
		{
			AddValidation( typeof( ValidationIntMin).Name, 1);
		}
	}

	public class StornoNr: PropertyBaseInt
	{
		protected StornoNr()
		{
			AddValidation( typeof( ValidationIntMin).Name, 1);
		}
	}

	public class BezahltAm: PropertyBaseDateTime
	{
		protected BezahltAm()
		{
			// Adds a maximum check to the paid date.
			AddValidation( typeof( ValidationDateTimeMax).Name);
		}
	}

	public class Kontierung: PropertyBaseStringNotEmpty
	{
		protected Kontierung()
		{
			// Account codes must be numeric and, through the base class, not empty; Size(4) limits
			// them to four characters.
			AddValidation( typeof( ValidationStringNumeric).Name);
		}
	}

	public class GebuchtAm: SystemDatum
	{}

	public class StorniertAm: SystemDatum
	{}
}
