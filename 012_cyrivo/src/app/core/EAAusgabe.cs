/*
 * Models one expense booking whose fields are read and written through the base object's GetValue
 * and SetValue, with most editable setters dropping writes once the entry is booked, unless it is
 * being loaded. BringToBook hands the entry to FinanzMinister.Finanz for booking, and ReverseIt
 * later marks a booked entry as reversed. A planned payment date is held in plain fields with its
 * own original value and dirty flag, which UnDoAll, IsDirty and OnSaved take into account. Booked,
 * paid and reversed states count only once the matching date is set and no longer dirty.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
	[Indices("Anwender", "BezahltAm")]
	public class EAAusgabe : CYRIVOObject, IEABuchung, IBelegOrder, IEARechnNrSequence
	{
		protected EAAusgabe(Session session) : base(session) 
		{
			// Rejects a payment date whose year is not after the user's closed year; an empty date
			// passes.
			AddValidation("BezahltAm", typeof(ValidationBezahltDatumMin).Name);

			AddValidation("Kontierung", typeof(ValidationStringIsMemberKonto).Name);
			AddValidation("Betrag", typeof(ValidationDecimalNotZero).Name)
				.ErrorText = "Es muss ein Rechnungsbetrag angegeben werden";
		}

		protected override void OnUnDoStackCreated()
		{
			base.OnUnDoStackCreated();

			// Only new objects get the defaults, so loaded entries keep their stored account and
			// payment type.
			if (IsNew)
			{ 
				// Default-Werte
				Kontierung = "5000";
				Buchungskreis = (int)Zahlart.Bank;
			}
		}

		[Persistent]
		public Int32? BuchungNr
		{
			get { return GetValue<Int32?, BuchungNr>(); }
			set
			{
				// Loading must always write so stored values arrive; once booked, a write is
				// dropped without any error.
				if (IsLoading || !Gebucht)
					SetValue<BuchungNr>(value);
			}
		}

		public String Bezeichnung
		{
			get { return GetValue<String, Bezeichnung>(); }
			set
			{
				if (IsLoading || !Gebucht)
					SetValue<Bezeichnung>(value);
			}
		}

		public Decimal? Betrag
		{
			get { return GetValue<Decimal?, Betrag>(); }
			set
			{
				if (IsLoading || !Gebucht)
					SetValue<Betrag>(value);
			}
		}

		[Persistent]
		public DateTime? BezahltAm
		{
			get { return GetValue<DateTime?, BezahltAm>(); }
			// Private, so outside code can change the payment date only through BringToBook.
			private set
			{
				if (IsLoading || !Gebucht)
					SetValue<BezahltAm>(value);
			}
		}

		DateTime _BezahltdatumPlan;
		public DateTime BezahltdatumPlan
		{
			get
			{
				return _BezahltdatumPlan;
			}
			set
			{
				// Dirty is judged against the loaded original, so setting the value back to it
				// clears the flag again.
				if (!IsLoading)
					_IsDirty = (value != _BezahltdatumPlanOriginal);
				SetPropertyValue("BezahltdatumPlan", ref _BezahltdatumPlan, value);
				// While loading, the incoming value becomes the original that UnDoAll restores.
				if (IsLoading)
					_BezahltdatumPlanOriginal = value;
			}
		}
		DateTime _BezahltdatumPlanOriginal;
		bool _IsDirty;

		public override void UnDoAll()
		{
			// The plan date is restored before the base undo; the flag is then cleared whether or
			// not it was set.
			if (_IsDirty)
				BezahltdatumPlan = _BezahltdatumPlanOriginal;

			base.UnDoAll();

			_IsDirty = false;
		}

		public Int32? Buchungskreis
		{
			get { return GetValue<Int32?, Buchungskreis>(); }
			set
			{
				if (IsLoading || !Gebucht)
					SetValue<Buchungskreis>(value);
			}
		}

		[Size(4)]
		public String Kontierung
		{
			get { return GetValue<String, Kontierung>(); }
			set
			{
				if (IsLoading || !Gebucht)
					SetValue<Kontierung>(value);
			}
		}

		public DateTime? GebuchtAm
		{
			get { return GetValue<DateTime?, GebuchtAm>(); }
			set { SetValue<GebuchtAm>(value); }
		}

		[Persistent]
		public Int32? StornoNr
		{
			get { return GetValue<Int32?, StornoNr>(); }
			private set { SetValue<StornoNr>(value); }
		}

		[Persistent]
		public DateTime? StorniertAm
		{
			get { return GetValue<DateTime?, StorniertAm>(); }
			private set { SetValue<StorniertAm>(value); }
		}

		[Size(255)]
		public String Anmerkung
		{
			get { return GetValue<String, Anmerkung>(); }
			set { SetValue<Anmerkung>(value); }
		}

		[Size(20)]
		public String BelegNr
		{
			get { return GetValue<String, BelegNr>(); }
			set { SetValue<BelegNr>(value); }
		}

		[Association, Persistent("FK_Anwender")]
		public Anwender Anwender
		{
			get { return GetParent<Anwender>(); }
			internal set
			{
				// A saved, undeleted entry cannot be moved to another user.
				if (IsLoading || IsDeleted || IsNew)
					SetParent<Anwender>(value);
			}
		}

		public DateTime Belegdatum
		{
			// Date part only; an unpaid entry yields DateTime.MinValue.
			get { return BezahltAm.GetValueOrDefault().Date; }
		}

		public bool Bar
		{
			get 
			{ 
				if(!Buchungskreis.HasValue)
					return false;
				return Buchungskreis.Value == (int)Zahlart.Bar; 
			}
		}

		public bool Bezahlt
		{
			get
			{
				if (IsDeleted)
					return false;
				// A payment date entered but not yet saved still counts as unpaid.
				if (BezahltAm.GetValueOrDefault(DateTime.MinValue) > DateTime.MinValue)
					return !this["BezahltAm"].IsDirty;
				return false;
			}
		}

		public bool Storniert
		{
			get
			{
				return (StorniertAm.GetValueOrDefault(DateTime.MinValue) > DateTime.MinValue) 
					&& !this["StorniertAm"].IsDirty;
			}
		}

		public bool Gebucht
		{
			get
			{
				if (IsDeleted)
					return false;
				// Booked only once GebuchtAm is set and saved; deleted entries never count as
				// booked.
				if (GebuchtAm.GetValueOrDefault(DateTime.MinValue) > DateTime.MinValue)
					return !this["GebuchtAm"].IsDirty;
				return false;
			}
		}

		public bool IsAbgeschlossen
		{
			get 
			{ 
				if (!Gebucht)
					return false;
				// With closed year N, a booked payment in year N counts as closed, one in N+1 does
				// not.
				return BezahltAm.GetValueOrDefault().Year <= FinanzMinister.Finanz.GetAbgeschlossenerJahrgang(Anwender);
			}
		}
		
		[NonPersistent]
		public EABuchungEditValue EditValue
		{
			get 
			{
				// Each read builds a new wrapper around this entry.
				if (!Disposed)
					return new EABuchungEditValue(this);
				return null;
			}
			set
			{
				// Nur Lesend - EditValue wird von der Binding-Source immer am Anfang
				// aufgerufen, ohne dass tatsächlich ein Wert gesetzt wird.
				// Der Set muß also dieses initiale Setzen ignorieren!
			}
		}

		public void BringToBook()
		{
			if (Gebucht)
				return;
			// The planned date, if any, becomes the payment date before booking.
			if (BezahltdatumPlan > DateTime.MinValue)
				BezahltAm = BezahltdatumPlan;

			// Letzten erfassten Wert für "BezahltAm" retten.
			var lastBezahltAm = BezahltAm.GetValueOrDefault();
			// Any exception from booking is swallowed; if the entry is still unbooked, the payment
			// date is reset to the value captured just before the call.
			try
			{
				FinanzMinister.Finanz.BringToBook(this);
			}
			catch (Exception)
			{
				if (!Gebucht && lastBezahltAm > DateTime.MinValue) 
					BezahltAm = lastBezahltAm;
			}
		}

		public bool CanReverse
		{
			get
			{
				// Only a loaded, saved, booked and not yet reversed entry whose payment year is
				// after the closed year can be reversed.
				if (IsLoading || IsNew || !Gebucht || Storniert)
					return false;

				if (BezahltAm.GetValueOrDefault() > DateTime.MinValue)
					return (BezahltAm.Value.Year > FinanzMinister.Finanz.GetAbgeschlossenerJahrgang(Anwender));
				return false;
			}
		}

		internal void ReverseIt(int stornoNr)
		{
			if (!CanReverse)
				throw new Exception("Nicht stornierbar!");

			// StorniertAm stays dirty until saved, so Storniert turns true only after the save.
			StorniertAm = DateTime.Now;
			StornoNr = stornoNr;
		}

		public override bool IsEmpty
		{
			get { return !Persistable; }
		}

		public override bool IsDirty
		{
			// A pending plan-date change makes the entry dirty even when no stored field changed.
			get { return _IsDirty || base.IsDirty; }
		}

		protected override void OnSaved()
		{
			base.OnSaved();
			// After a save the plan-date change no longer counts as pending.
			_IsDirty = false;
		}

		int IEABuchung.Oid
		{
			get { return Oid; }
		}
	}
}
