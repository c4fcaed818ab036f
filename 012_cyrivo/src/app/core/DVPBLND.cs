namespace cyrivo.app.core
{
	/// <summary>
	/// Bundesland; die Werte sind die IDs der Gebietskrankenkassen in der SVT-Liste.
	/// </summary>
	public enum DVPBLND
	{
		Wien = 1,
		Niederoesterreich = 2,
		Burgenland = 3,
		Oberoesterreich = 4,
		Steiermark = 5,
		Kaernten = 6,
		Salzburg = 7,
		Tirol = 8,
		Vorarlberg = 9
	}
}
