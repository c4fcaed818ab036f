using System.Collections.Generic;

namespace drametro.helper
{
    /// <summary>
    /// The subscriptions of one listener (IMsgListener.MsgSubscription).
    /// </summary>
    public sealed class Abonnements : List<Abonnement>
    {
        public void AddAbonnement(Abonnement abonnement)
        {
            Add(abonnement);
        }
    }
}
