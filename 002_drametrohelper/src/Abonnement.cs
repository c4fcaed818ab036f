/*
 * Holds one subscription: an owner signature, a message name and a delegate to call with each
 * matching IMsg. Two subscriptions are equal when both the name and the signature's text match.
 */
namespace drametro.helper
{
  public sealed class Abonnement
  {
    private readonly global::System.Delegate _Delegate;

    /// <summary>
    /// The type overloads use the type's short Name, without its namespace, so they match a string
    /// overload given that same name.
    /// </summary>
    public Abonnement( global::System.Type msgType, global::System.Delegate delegateMsgForYou) : this( null, msgType.Name, delegateMsgForYou){}
    public Abonnement( string msgName, global::System.Delegate delegateMsgForYou) : this( null, msgName, delegateMsgForYou){}
    public Abonnement(object signation, global::System.Type msgType, global::System.Delegate delegateMsgForYou) : this( signation, msgType.Name, delegateMsgForYou){}
    public Abonnement( object signation, string msgName, global::System.Delegate delegateMsgForYou ) 
    {
      // A signature whose text is empty or whitespace becomes "anonym". Otherwise the object
      // itself is kept, not its text.
      Signation = String.IfNull(signation, false).Trim() == "" ? "anonym" : signation;
      MsgName = msgName;
      _Delegate = delegateMsgForYou;
    }

    public object Signation { get; }
    public string MsgName { get; }

    /// <summary>
    /// DynamicInvoke passes msg as the only argument, so the delegate must take exactly one
    /// parameter that accepts the message. A null delegate does nothing.
    /// </summary>
    internal void InvokeDelegate(IMsg msg) { if (_Delegate != null) _Delegate.DynamicInvoke(msg); }

    public override bool Equals(object obj ) { return Equals( obj as Abonnement); }
    public bool Equals(Abonnement obj) 
    { 
      if( obj == null ) return false;
      if( obj.MsgName != MsgName ) return false;
      // Signatures are compared by their ToString text, so two distinct objects with the same text
      // count as equal.
      return obj.ToString().Equals( ToString() ); 
    }
    public override int GetHashCode() { return ( 17 * 29 + MsgName.GetHashCode()) * 29 + Signation.GetHashCode(); }

    public override string ToString() { return Signation.ToString(); }
  }
}
