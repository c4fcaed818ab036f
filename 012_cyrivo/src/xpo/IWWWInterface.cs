namespace cyrivo.xpo
{
	/// <summary>
	/// Kennzeichen der Typen, die die Factory beim Scannen registriert (FilterCYRIVOInterface).
	/// </summary>
	public interface IWWWInterface
	{
	}
}
