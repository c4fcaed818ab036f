namespace cyrivo.app.core
{
	/// <summary>
	/// Belegerteilung: eine neue Rechnung ist ein erteilter Beleg, Journaleinträge sind keiner.
	/// </summary>
	public enum Belegart
	{
		Nein = 0,
		Ja = 1
	}
}
