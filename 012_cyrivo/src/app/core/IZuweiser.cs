namespace cyrivo.app.core
{
	/// <summary>
	/// Arzt oder Krankenanstalt als Zuweiser.
	/// </summary>
	public interface IZuweiser
	{
		int Oid { get; }
		string FullName { get; }
		string Adresse { get; }
		string Telefon { get; }
		string VPNr { get; }
		FACH FACH { get; }
	}
}
