namespace cyrivo.app.core
{
	/// <summary>
	/// Zuweiser ohne eigene Vertragspartnernummer.
	/// </summary>
	public enum DefaultVPNr
	{
		WahlarztOhneVPNr,
		UnbekannteVPNr
	}
}
