/*
 * Read-only summary of an invoice: formatted number, Bezeichnung, and an optional date and amount.
 */
using System;

namespace cyrivo.app.core
{
	public interface IFakturaInfo
	{
		string FormatedRechnNr { get; }
		string Bezeichnung { get; }
		DateTime? Datum { get; }
		decimal? Betrag { get; }
	}
}
