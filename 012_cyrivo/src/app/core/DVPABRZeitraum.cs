namespace cyrivo.app.core
{
	/// <summary>
	/// Abrechnungszeitraum eines Vertrags mit dem Versicherungsträger (VPContract.ABZR: 0 Quartal, 1 Monat).
	/// </summary>
	public enum DVPABRZeitraum
	{
		Quartal = 0,
		Monat = 1
	}
}
