/*
 * A person's settable personal data: names, titles before and after the name, an optional birth
 * date and gender code, salutation, job, sport and a note. Addresses and contacts come from the
 * inherited provider interfaces.
 */
using System;

namespace cyrivo.app.core
{
	public interface IPerson : IAdressProvider, IKontaktProvider
	{
		string Nachname { get; set; }
		string Vorname { get; set; }
		string TitelVorDemNamen { get; set; }
		string TitelNachDemNamen { get; set; }
		DateTime? Geburtsdatum { get; set; }
		int? Geschlecht { get; set; }
		string Anrede { get; set; }
		string Beruf { get; set; }
		string Sport { get; set; }
		string Anmerkung { get; set; }
	}
}
