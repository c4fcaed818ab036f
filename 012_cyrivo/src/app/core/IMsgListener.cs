namespace cyrivo.app.core
{
	/// <summary>
	/// Abonnent: welche Nachrichten (Name und Signation) an welchen Empfänger gehen.
	/// </summary>
	public interface IMsgListener
	{
		Abonnements MsgSubscription { get; }
	}
}
