using System.Collections.Generic;
using System.Linq;

namespace drametro.helper
{
    /// <summary>
    /// The message bus: listeners subscribe with their Abonnements, Distribute hands a message to
    /// every subscription with the message's name and signation.
    /// </summary>
    public sealed class MsgDirector
    {
        public static MsgDirector Msg { get; } = new MsgDirector();

        private readonly Dictionary<IMsgListener, Abonnements> _Listeners = new Dictionary<IMsgListener, Abonnements>();

        /// <summary>
        /// The listener's MsgSubscription is read now; subscribing again reads it anew.
        /// </summary>
        public void Subscribe(IMsgListener listener)
        {
            lock (_Listeners) _Listeners[listener] = listener.MsgSubscription;
        }

        public void UnSubscribe(IMsgListener listener)
        {
            lock (_Listeners) _Listeners.Remove(listener);
        }

        /// <summary>
        /// Matching follows Abonnement.Equals: the same message name and a signation with the same
        /// text. Receivers may subscribe or unsubscribe while the message goes round.
        /// </summary>
        public void Distribute(IMsg msg)
        {
            Abonnement wanted = new Abonnement(msg.Signation, msg.Name, null);
            Abonnement[] abonnements;
            lock (_Listeners) abonnements = _Listeners.Values.SelectMany(a => a).Where(a => a.Equals(wanted)).ToArray();
            foreach (Abonnement abonnement in abonnements)
                abonnement.InvokeDelegate(msg);
        }
    }
}
