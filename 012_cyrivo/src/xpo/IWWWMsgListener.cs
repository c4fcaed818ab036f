using cyrivo.app.core;

namespace cyrivo.xpo
{
	/// <summary>
	/// Abonnent des CYRIVOMsgDirektor: seine MsgSubscription sagt, welche Nachrichten er bekommt.
	/// </summary>
	public interface IWWWMsgListener : IMsgListener
	{
	}
}
