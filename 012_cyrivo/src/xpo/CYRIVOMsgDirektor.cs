using cyrivo.app.core;

namespace cyrivo.xpo
{
	/// <summary>
	/// Verteilt Nachrichten der Geschäftsobjekte an die Abonnenten, deren Abonnement auf Nachrichtenname
	/// und Signation passt.
	/// </summary>
	public sealed class CYRIVOMsgDirektor : MsgDirektor<IWWWMsgListener, IWWWMsg>
	{
		private CYRIVOMsgDirektor() { }

		public static CYRIVOMsgDirektor XPO { get; } = new CYRIVOMsgDirektor();
	}
}
