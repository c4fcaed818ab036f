namespace cyrivo.app.core
{
	/// <summary>
	/// Art der Abrechnung eines Vertrags mit dem Versicherungsträger.
	/// </summary>
	public enum DVPABRArt
	{
		Papier = 1,
		Datentraeger = 2
	}
}
