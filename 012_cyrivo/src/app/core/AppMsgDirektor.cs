using System.Collections.Generic;
using System.Linq;

namespace cyrivo.app.core
{
	/// <summary>
	/// Verteilt die Nachrichten der Anwendung an die Abonnenten, deren Abonnement auf Nachrichtenname und
	/// Signation passt. Die Abonnements werden beim Anmelden gelesen.
	/// </summary>
	public sealed class AppMsgDirektor
	{
		private readonly Dictionary<IAppMsgListener, Abonnements> _Listeners = new Dictionary<IAppMsgListener, Abonnements>();

		private AppMsgDirektor() { }

		public static AppMsgDirektor App { get; } = new AppMsgDirektor();

		public void SubscribeThis(IAppMsgListener listener)
		{
			lock (_Listeners) _Listeners[listener] = listener.MsgSubscription;
		}

		public void UnSubscribeThis(IAppMsgListener listener)
		{
			lock (_Listeners) _Listeners.Remove(listener);
		}

		public void DistributeThisMsg(IAppMsg msg)
		{
			Abonnement wanted = new Abonnement(msg.Signation, msg.Name, null);
			Abonnement[] abonnements;
			lock (_Listeners) abonnements = _Listeners.Values.SelectMany(a => a).Where(a => a.Equals(wanted)).ToArray();
			foreach (Abonnement abonnement in abonnements)
				abonnement.InvokeDelegate(msg);
		}
	}
}
