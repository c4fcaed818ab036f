namespace cyrivo.app.core
{
	/// <summary>
	/// Nachricht der Anwendung, verteilt vom AppMsgDirektor.
	/// </summary>
	public interface IAppMsg : IMsg
	{
	}
}
