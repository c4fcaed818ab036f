/*
 * Read-only view of a record: its Anwender, optional Datum and PatientNr, FormatedRechnNr, the
 * fields Belegerteilung, Buchungskreis and BuchungNr, GesamtBetrag, Vorgang and Beleg.
 */
using System;

namespace cyrivo.app.core
{
	public interface IEABusiness
	{
		Anwender Anwender { get; }
		DateTime? Datum { get; }
		int? PatientNr { get; }
		string FormatedRechnNr { get; }
		int? Belegerteilung { get; }
		int? Buchungskreis { get; }
		int? BuchungNr { get; }
		decimal? GesamtBetrag { get; }
		string Vorgang { get; }
		string Beleg { get; }
	}
}
