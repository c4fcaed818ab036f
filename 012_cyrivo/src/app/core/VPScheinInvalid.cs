using System;

namespace cyrivo.app.core
{
	/// <summary>
	/// Ergebnis der Prüfung eines Scheins für die Abrechnung mit dem Versicherungsträger: OK oder die
	/// Mängel; NotChecked, solange nicht geprüft.
	/// </summary>
	[Flags]
	public enum VPScheinInvalid
	{
		NotChecked = 0,
		OK = 1,
		VerordnungDatum_ungueltig = 2,
		AbgabeDatum_ungueltig = 4,
		Versichertenkategorie_ungueltig = 8,
		Scheinart_ungueltig = 16,
		Zuweiser_fehlt = 32,
		Fachgebiet_Zuweiser_ungueltig = 64,
		VPNr_Zuweiser_ungueltig = 128,
		Patient_fehlt = 256,
		Patient_SozVersNr_ungueltig = 512,
		HV_SozVersNr_ungueltig = 1024,
		Alle_Leistungen_ungueltig = 2048
	}
}
