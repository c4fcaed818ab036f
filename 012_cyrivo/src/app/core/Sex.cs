namespace cyrivo.app.core
{
	/// <summary>
	/// Geschlecht, wie es die Sozialversicherung zählt.
	/// </summary>
	public enum Sex
	{
		Maennlich = 1,
		Weiblich = 2
	}
}
