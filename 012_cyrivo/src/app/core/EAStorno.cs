using System;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Gutschrift zu einer stornierten Rechnung, deren gebuchte Einnahme sie ausgleicht: dieselben
	/// Beträge mit umgekehrtem Vorzeichen, unter der Stornonummer.
	/// </summary>
	[MapInheritance(MapInheritanceType.ParentTable)]
	public class EAStorno : EARechnung
	{
		protected EAStorno(Session session) : base(session) { }

		[Association, Persistent("FK_EARechnung")]
		public EARechnung EARechnung
		{
			get { return GetParent<EARechnung>(); }
			private set { SetParent<EARechnung>(value); }
		}

		internal void SetFaktura(EARechnung original)
		{
			if (!IsNew)
				return;
			SetAnwender(original.Anwender);
			EARechnung = original;
			RechnungNr = original.Einnahme.StornoNr;
			// Die Nummer steht schon fest; die stornierte Rechnung wird vor der Gutschrift gespeichert und prüft sie mit.
			FormatedRechnNr = OnGetFormatedRechnNr();
			Datum = DateTime.Today;
			Buchungskreis = original.Buchungskreis;
			Bezeichnung = "Storno: " + original.Bezeichnung;
			SetValue<GesamtBetrag>(-original.GesamtBetrag.GetValueOrDefault());
			Betrag = -original.Betrag.GetValueOrDefault();
		}

		protected override bool GetCanReverse()
		{
			return false;
		}

		protected override string OnGetFormatedRechnNr()
		{
			return string.Format("ST-{0}00{1}{2}", Anwender.Oid, RechnungNr, RechnungJahr);
		}
	}
}
