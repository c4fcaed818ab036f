using System.Collections.Generic;
using System.Linq;
using cyrivo.app.core;

namespace cyrivo.xpo
{
	/// <summary>
	/// Verteilt Nachrichten der Geschäftsobjekte an die Abonnenten, deren Abonnement auf Nachrichtenname
	/// und Signation passt. Die Abonnements werden beim Anmelden gelesen; wer sie ändert, meldet sich neu an.
	/// </summary>
	public sealed class CYRIVOMsgDirektor
	{
		private readonly Dictionary<IWWWMsgListener, Abonnements> _Listeners = new Dictionary<IWWWMsgListener, Abonnements>();

		private CYRIVOMsgDirektor() { }

		public static CYRIVOMsgDirektor XPO { get; } = new CYRIVOMsgDirektor();

		public void SubscribeThis(IWWWMsgListener listener)
		{
			lock (_Listeners) _Listeners[listener] = listener.MsgSubscription;
		}

		public void UnSubscribeThis(IWWWMsgListener listener)
		{
			lock (_Listeners) _Listeners.Remove(listener);
		}

		public void DistributeThisMsg(IWWWMsg msg)
		{
			Abonnement wanted = new Abonnement(msg.Signation, msg.Name, null);
			Abonnement[] abonnements;
			lock (_Listeners) abonnements = _Listeners.Where(l => AppMsgDirektor.IsAliveListener(l.Key)).SelectMany(l => l.Value).Where(a => a.Equals(wanted)).ToArray();
			foreach (Abonnement abonnement in abonnements)
				abonnement.InvokeDelegate(msg);
		}
	}
}
