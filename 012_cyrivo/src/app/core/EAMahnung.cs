/*
 * A dunning notice for an open fee note, stored in the same table as other invoices. SetFaktura
 * fills a new notice from its fee note: the next stage, today's date, a deadline of today plus the
 * user's dunning period and the note's booking group, and then it rebuilds the open items.
 * GetOffeneFaktura returns the note's amount and, if it is positive, the stage's fee as numbered
 * items; OnChargeBetrag uses the total as the amount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Mahnung zu einer offenen Honorarnote: die nächste Mahnstufe, der offene Betrag und die Mahngebühr
	/// der Stufe als Positionen, die Zahlungsfrist nach der Mahnfrist des Anwenders.
	/// </summary>
	[MapInheritance(MapInheritanceType.ParentTable)]
	public class EAMahnung : EARechnung
	{
		private EAHonorar _Honorar;
		private int? _Mahnstufe;

		protected EAMahnung(Session session) : base(session) { }

		[Association, Persistent("FK_EAHonorar")]
		public EAHonorar EAHonorar
		{
			get { return GetParent<EAHonorar>(); }
			private set { SetParent<EAHonorar>(value); }
		}

		[Persistent]
		public int? Mahnstufe
		{
			get { return _Mahnstufe; }
			private set { SetPropertyValue("Mahnstufe", ref _Mahnstufe, value); }
		}

		public DateTime? Zahlungsfrist
		{
			get { return GetValue<DateTime?, Zahlungsfrist>(); }
			set { SetValue<Zahlungsfrist>(value); }
		}

		internal void SetFaktura(EAHonorar honorar)
		{
			if (!IsNew)
				return;
			// This field has no mapping and is needed by GetOffeneFaktura, which also returns no
			// items once the notice has been saved.
			_Honorar = honorar;
			Serie = honorar.Serie;
			SetAnwender(honorar.Anwender);
			EAHonorar = honorar;
			// A note at stage 1 gives stage 2 and the text "2. Mahnung: " followed by the note's
			// name.
			Mahnstufe = honorar.GetMahnstufe() + 1;
			Datum = DateTime.Today;
			Zahlungsfrist = DateTime.Today.AddDays(FinanzMinister.Finanz.GetMahnfrist(Anwender));
			Buchungskreis = honorar.Buchungskreis;
			Bezeichnung = string.Format("{0}. Mahnung: {1}", Mahnstufe, honorar.Bezeichnung);
			// This must come last, because the items read _Honorar, Anwender and Mahnstufe, which
			// are set above.
			RefreshOffeneFaktura();
		}

		/// <summary>
		/// Der offene Betrag der Honorarnote und die Mahngebühr der Stufe.
		/// </summary>
		protected override IList GetOffeneFaktura()
		{
			List<EAFaktura> result = new List<EAFaktura>();
			if (!IsNew || !Persistable || _Honorar == null)
				return result;
			result.Add(pNewFaktura(_Honorar.FormatedRechnNr, string.Format("{0} vom {1}", _Honorar.Bezeichnung, _Honorar.Datum.GetValueOrDefault().ToShortDateString()), _Honorar.RechnungBetrag));
			decimal gebuehr = FinanzMinister.Finanz.GetMahngebuehr(Anwender, Mahnstufe.Value);
			if (gebuehr > decimal.Zero)
				result.Add(pNewFaktura("MG", "Mahngebühr", gebuehr));
			// Items are numbered from 1 in list order: the open amount is 1 and the fee, if
			// present, is 2.
			for (int i = 0; i < result.Count; i++)
				result[i].OrderBase1 = i + 1;
			return result;
		}

		private EAFaktura pNewFaktura(string code, string bezeichnung, decimal betrag)
		{
			EAFaktura faktura = Factory.XPO.NewEO<EAFaktura>(Session);
			faktura.Code = code;
			faktura.Bezeichnung = bezeichnung;
			faktura.Anzahl = 1;
			faktura.Betrag = betrag;
			return faktura;
		}

		protected override void OnChargeBetrag()
		{
			Betrag = GesamtBetrag.GetValueOrDefault();
		}

		protected override string OnGetFormatedRechnNr()
		{
			// Prefix MA-, the user's Oid, a literal 00, then number and year run together; Oid 7
			// and number 12 give "MA-70012" followed by the year.
			return string.Format("MA-{0}00{1}{2}", Anwender.Oid, RechnungNr, RechnungJahr);
		}
	}
}
