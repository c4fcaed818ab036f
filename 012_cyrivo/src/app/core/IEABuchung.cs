using System;

namespace cyrivo.app.core
{
	/// <summary>
	/// Eine Einnahme oder Ausgabe, die gebucht wird (Buchungsnummer und -datum).
	/// </summary>
	public interface IEABuchung
	{
		int Oid { get; }
		Anwender Anwender { get; }
		decimal? Betrag { get; }
		DateTime? BezahltAm { get; }
		string Bezeichnung { get; }
		int? BuchungNr { get; set; }
		int? Buchungskreis { get; }
		bool Gebucht { get; }
		DateTime? GebuchtAm { get; set; }
		bool Storniert { get; }
		bool IsNew { get; }
		bool IsValid { get; }
	}
}
