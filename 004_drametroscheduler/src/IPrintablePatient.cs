namespace drametro.scheduler
{
	/// <summary>
	/// Patient as the printed reports show it.
	/// </summary>
	public interface IPrintablePatient
	{
		string FirstName { get; }
		string LastName { get; }
	}
}
