namespace cyrivo.app.core
{
	/// <summary>
	/// Eine Mitteilung an alle, verteilt vom Announcer.
	/// </summary>
	public interface IAnnounce
	{
	}

	public delegate void AnnounceEventHandler(AnnounceEventArgs e);
}
