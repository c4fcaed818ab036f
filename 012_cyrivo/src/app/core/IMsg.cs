namespace cyrivo.app.core
{
	/// <summary>
	/// Eine Nachricht: ihr Name (der Typname), die Signation, an die sie geht, und der Absender.
	/// </summary>
	public interface IMsg
	{
		string Name { get; }
		object Signation { get; }
		IMsgListener Sender { get; }
	}
}
