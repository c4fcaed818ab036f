/*
 * Abstract base for contact categories identified by Name, which defaults to the concrete class's
 * simple name. ToString, Equals and GetHashCode all rely on Name. Unless overridden, Hint is
 * empty, Default is false and KontaktCommandType is null.
 */
using System;
using cyrivo.xpo;
using cyrivo.helper;
using cyrivo.repository;

namespace cyrivo.app.core
{
    public abstract class KtgKontaktBase : IKtgKontakt
    {
        /// <summary>
        /// Being internal, this constructor limits subclassing to the same assembly.
        /// </summary>
        internal KtgKontaktBase() { }

        public abstract string ShortDescription { get; }

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public virtual string Hint
        {
            get { return ""; }
        }

        public virtual bool Default
        {
            get { return false; }
        }

        /// <summary>
        /// Null means no command type is attached.
        /// </summary>
        public virtual Type KontaktCommandType
        {
            get { return null; }
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IKtgKontakt);
        }

        public bool Equals(IKtgKontakt obj)
        {
            if (obj == null)
                return false;
            // String == compares ordinally and case-sensitively, so names differing only in case
            // are unequal.
            return obj.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
