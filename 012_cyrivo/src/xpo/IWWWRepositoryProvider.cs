namespace cyrivo.xpo
{
	/// <summary>
	/// Besitzer eines CYRIVORepository: die Optionen liegen als XML in seinen MetaDaten.
	/// </summary>
	public interface IWWWRepositoryProvider
	{
		int Oid { get; set; }
		string MetaDaten { get; set; }
	}
}
