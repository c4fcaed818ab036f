/*
 * Lets a listener expose its Abonnements as its message subscription.
 */
namespace drametro.helper
{
    public interface IMsgListener
    {
        Abonnements MsgSubscription { get; }
    }
}
