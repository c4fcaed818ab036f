using System;

namespace cyrivo.app.core
{
	/// <summary>
	/// Ergebnis der Prüfung einer Leistung für die Abrechnung mit dem Versicherungsträger.
	/// </summary>
	[Flags]
	public enum VPLeistungInvalid
	{
		NotChecked = 0,
		OK = 1,
		Bewilligung_fehlt = 2,
		Begruendung_fehlt = 4
	}
}
