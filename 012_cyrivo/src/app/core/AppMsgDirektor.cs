using System.Collections.Generic;
using System.Linq;
using cyrivo.xpo;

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
			lock (_Listeners) abonnements = _Listeners.Where(l => IsAliveListener(l.Key)).SelectMany(l => l.Value).Where(a => a.Equals(wanted)).ToArray();
			foreach (Abonnement abonnement in abonnements)
				abonnement.InvokeDelegate(msg);
		}

		/// <summary>
		/// Ein Abonnent, dessen Geschäftsobjekt nicht mehr lebt (seine Session ist geschlossen), bekommt nichts mehr.
		/// </summary>
		internal static bool IsAliveListener(object listener)
		{
			CYRIVOCollection collection = listener as CYRIVOCollection;
			CYRIVOObject eo = collection != null ? collection.Parent : listener as CYRIVOObject;
			return eo == null || !eo.Disposed;
		}
	}
}
