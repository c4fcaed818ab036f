namespace drametro.helper
{
    /// <summary>
    /// Base of all messages: Name is the class name, which is what an Abonnement subscribes to.
    /// Without an own Signation a message is "anonym" and reaches the subscriptions made without
    /// one.
    /// </summary>
    public abstract class MsgBase : IMsg
    {
        public MsgBase() { }

        public MsgBase(object sender)
        {
            Sender = sender;
        }

        public string Name => GetType().Name;

        public virtual object Signation => "anonym";

        public object Sender { get; }

        public override string ToString()
        {
            return String.IfNull(Signation);
        }
    }
}
