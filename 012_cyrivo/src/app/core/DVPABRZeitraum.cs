namespace cyrivo.app.core
{
	/// <summary>
	/// Abrechnungszeitraum eines Vertrags mit dem Versicherungsträger.
	/// </summary>
	public enum DVPABRZeitraum
	{
		Monat = 1,
		Quartal = 3
	}
}
