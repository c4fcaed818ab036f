namespace cyrivo.app.core
{
	/// <summary>
	/// Abonnent des AppMsgDirektor.
	/// </summary>
	public interface IAppMsgListener : IMsgListener
	{
	}
}
