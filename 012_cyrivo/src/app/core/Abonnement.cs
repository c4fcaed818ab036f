/*
 * Holds a subscription made of an owner key (signation), a message name and a callback delegate,
 * so that a message can be routed to the matching delegate. The constructors that take a type keep
 * only its Name, so subscriptions match by name alone. Two subscriptions are equal when their
 * names and signations are equal, which lets them be found or removed in hashed collections.
 */
using System;

using cyrivo.helper;

namespace cyrivo.app.core {
    public sealed class Abonnement {
        private object _Signation;
        private string _MsgName;
        private readonly Delegate _Delegate;

        public Abonnement(Type msgType, Delegate delMsgForYou) : this(null, msgType.Name, delMsgForYou) {
        }

        public Abonnement(string msgName, Delegate delMsgForYou) : this(null, msgName, delMsgForYou) {

        }

        public Abonnement(Object signation, Type msgType, Delegate delMsgForYou) : this(signation, msgType.Name, delMsgForYou) {
        }

        public Abonnement(Object signation, string msgName, Delegate delMsgForYou) {
            // If the helper's string form of signation trims to empty, "anonym" is stored instead,
            // so every subscriber without an owner shares one key.
            _Signation = cyrivo.helper.String.IfNull(signation).Trim() == "" ? "anonym" : signation;
            _MsgName = msgName;
            _Delegate = delMsgForYou;
        }

        public Object Signation {
            get {
                return _Signation;
            }
        }
        public string MsgName {
            get {
                return _MsgName;
            }
        }

        internal void InvokeDelegate(IMsg msg) {
            // DynamicInvoke passes msg as the sole argument, so the delegate must take exactly one
            // parameter that accepts msg's type; with no delegate, nothing happens.
            if (_Delegate != null) _Delegate.DynamicInvoke(msg);
        }

        public override bool Equals(object obj) {
            return Equals(obj as Abonnement);
        }
        public bool Equals(Abonnement obj) {
            if (obj == null) return false;

            if (obj.MsgName != MsgName) return false;
            if (obj.Signation == null) return false;
            return obj.Signation.Equals(Signation);
        }

        public override int GetHashCode() {
            int hash = 17;
            hash = hash * 29 + MsgName.GetHashCode();
            if (Signation != null) hash = hash * 29 + Signation.GetHashCode();
            return hash;
        }
        public override string ToString() {
            return cyrivo.helper.String.IfNull(Signation);
        }
    }
}
