/*
 * Checks booking entries at property level: each validator reads the owning entry through
 * ParentPO.Parent as IEABuchung and answers with a bool, while ErrorText gives the reason. One
 * links the payment date to the payment type, one blocks dates in a closed year, and one requires
 * the account to be in the user's chart of accounts.
 */
using System;
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
	/// <summary>
	/// ValidierungsClass am Property BezahltAm
	/// </summary>
	class ValidationBezahltAndZahlart : ValidationBase
	{
		string _ErrorText;

		/// <summary>
		/// No date: Bank passes, Bar fails, and no type fails. With a date, a missing type fails,
		/// and a new Bar entry passes only with today's date.
		/// </summary>
		public override bool Validate(DateTime? value)
		{
			var bezahlung = ParentPO.Parent as IEABuchung;
			if (bezahlung == null)
				return true;

			var bkkey = bezahlung.Buchungskreis;
			if (value == null || value == DateTime.MinValue)
			{
				if (bkkey == (int)Zahlart.Bank)
					return true;
				else if (bkkey == (int)Zahlart.Bar)
				{ /* Kassen-Fall => Kein Datum - Der Einkauf ist bereits bei Erfassung BezahltAm - also kann die Rechnung nicht in die Kasse gebucht werden!	*/
					_ErrorText = "Ein Bezahlt-Datum muss angegeben werden.";
					return false;
				}
				_ErrorText = "Es muss eine Zahlart festgelegt werden.";
				return false;
			}

			if (bkkey == null)
			{
				_ErrorText = "Bei einem bezahlten Umsatz muss die Zahlart festgelegt werden.";
				return false;
			}

			// Barzahlungen dürfen nicht in die Vergangenheit verlegt werden.
			// Nach SpeicherFreigabe können sie aber geändert werden.
			if (bezahlung.IsNew) // Beim Speichern
				if (bkkey == (int)Zahlart.Bar)
				{
					_ErrorText = "Barzahlungen sind nur mit heutigem Datum möglich.";
					// Only new entries are held to today; saved cash entries may carry other
					// dates.
					return value == DateTime.Today;
				}
			return true;
		}
		public override string ErrorText
		{
			get { return _ErrorText; }
			set { }
		}

		public override Type ValueType
		{
			get { return typeof(DateTime); }
		}
	}

	class ValidationBezahltDatumMin : ValidationBase
	{

		public override bool Validate(DateTime? value)
		{
			if (value == null || value == DateTime.MinValue)
				return true;

			var bezahlung = ParentPO.Parent as IEABuchung;
			if (bezahlung == null)
				return true;

			var anwender = bezahlung.Anwender;
			if (anwender == null)
				return true;

			// Strictly after: with closed year N, a date in N fails and one in N+1 passes.
			return value.Value.Year > FinanzMinister.Finanz.GetAbgeschlossenerJahrgang(anwender);
		}
		public override string ErrorText
		{
			get
			{
				return "Buchungen in einem abgeschlossenen Jahr sind nicht erlaubt";
			}
			set { }
		}
		public override Type ValueType
		{
			get { return typeof(DateTime); }
		}
	}

	class ValidationStringIsMemberKonto : ValidationBase
	{
		public ValidationStringIsMemberKonto()
			: base()
		{
			ErrorText = "Das eingegebene Konto ist im Kontenrahmen nicht enthalten";
		}

		public override bool Validate(string value)
		{
			// Without an entry or a user the account fails; otherwise an exact string match
			// against the chart of accounts is needed.
			var ea = ParentPO.Parent as IEABuchung;
			if (ea == null || ea.Anwender == null)
				return false;

			foreach (EAKonto item in FinanzMinister.Finanz.GetKontenRahmen(ea.Anwender))
			{
				if (item.Kontierung == value)
					return true;
			}
			return false;
		}

		public override Type ValueType
		{
			get { return typeof(string); }
		}
	}
}
