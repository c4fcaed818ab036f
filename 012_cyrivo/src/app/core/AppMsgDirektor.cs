namespace cyrivo.app.core
{
	/// <summary>
	/// Verteilt die Nachrichten der Anwendung an die Abonnenten, deren Abonnement auf Nachrichtenname und
	/// Signation passt.
	/// </summary>
	public sealed class AppMsgDirektor : MsgDirektor<IAppMsgListener, IAppMsg>
	{
		private AppMsgDirektor() { }

		public static AppMsgDirektor App { get; } = new AppMsgDirektor();
	}
}
