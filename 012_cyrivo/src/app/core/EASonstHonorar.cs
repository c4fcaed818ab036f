using System;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Honorarnote ohne Serie (sonstiges Honorar); sie wird beim Buchen ihrer Einnahme verrechnet.
	/// </summary>
	[MapInheritance(MapInheritanceType.ParentTable)]
	public class EASonstHonorar : EARechnung
	{
		protected EASonstHonorar(Session session) : base(session) { }

		internal void SetFaktura(Anwender anwender)
		{
			if (!IsNew)
				return;
			SetAnwender(anwender);
			Datum = DateTime.Today;
			Bezeichnung = "Sonstiges Honorar";
		}

		/// <summary>
		/// Der Betrag wird eingegeben (es gibt keine Leistungen); der Gesamtbetrag ist derselbe.
		/// </summary>
		public new decimal? Betrag
		{
			get { return base.Betrag; }
			set
			{
				if (!IsNew)
					return;
				SetValue<GesamtBetrag>(value);
				base.Betrag = value;
			}
		}

		/// <summary>
		/// Verrechnet ist sie, sobald sie gespeichert ist.
		/// </summary>
		public bool Commited
		{
			get { return !IsNew; }
		}

		protected override string OnGetFormatedRechnNr()
		{
			return string.Format("SH-{0}00{1}{2}", Anwender.Oid, RechnungNr, RechnungJahr);
		}
	}
}
