using System.Collections.Generic;
using System.Linq;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Verteilt Nachrichten an die Abonnenten, deren Abonnement auf Nachrichtenname und Signation passt. Die
	/// Abonnements werden beim Anmelden gelesen; wer sie ändert, meldet sich neu an.
	/// </summary>
	public abstract class MsgDirektor<TListener, TMsg> where TListener : IMsgListener where TMsg : IMsg
	{
		private readonly Dictionary<TListener, Abonnements> _Listeners = new Dictionary<TListener, Abonnements>();

		public void SubscribeThis(TListener listener)
		{
			lock (_Listeners) _Listeners[listener] = listener.MsgSubscription;
		}

		public void UnSubscribeThis(TListener listener)
		{
			lock (_Listeners) _Listeners.Remove(listener);
		}

		public void DistributeThisMsg(TMsg msg)
		{
			Abonnement wanted = new Abonnement(msg.Signation, msg.Name, null);
			Abonnement[] abonnements;
			lock (_Listeners) abonnements = _Listeners.Where(l => pIsAlive(l.Key)).SelectMany(l => l.Value).Where(a => a.Equals(wanted)).ToArray();
			foreach (Abonnement abonnement in abonnements)
				abonnement.InvokeDelegate(msg);
		}

		/// <summary>
		/// Ein Abonnent, dessen Geschäftsobjekt nicht mehr lebt (seine Session ist geschlossen), bekommt nichts mehr.
		/// </summary>
		private static bool pIsAlive(object listener)
		{
			CYRIVOCollection collection = listener as CYRIVOCollection;
			CYRIVOObject eo = collection != null ? collection.Parent : listener as CYRIVOObject;
			return eo == null || !eo.Disposed;
		}
	}
}
