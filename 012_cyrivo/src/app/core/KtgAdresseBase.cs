/*
 * Abstract base for address categories whose identity is their Name, which defaults to the
 * concrete class's simple name. ToString, Equals and GetHashCode all go through Name, so two
 * instances of one subclass compare equal. Subclasses must supply ShortDescription.
 */
using System;
using cyrivo.xpo;
using cyrivo.helper;
using cyrivo.repository;
using String = System.String;

namespace cyrivo.app.core
{
    public abstract class KtgAdresseBase : IKtgAdresse
    {
        /// <summary>
        /// Being internal, this constructor limits subclassing to the same assembly.
        /// </summary>
        internal KtgAdresseBase() { }

        public abstract string ShortDescription { get; }

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public virtual bool Default
        {
            get { return false; }
        }

        public override String ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IKtgAdresse);
        }

        public bool Equals(IKtgAdresse obj)
        {
            if (obj == null)
                return false;
            // Any IKtgAdresse with a matching Name counts as equal, even one of another class.
            return obj.Name == this.Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
