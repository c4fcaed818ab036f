/*
 * Base for relationship kinds identified by name: Name defaults to the runtime type's simple name,
 * and equality and hashing both go through Name, so any two instances of one subclass are equal.
 */
using cyrivo.xpo;

namespace cyrivo.app.core {
    public abstract class KtgRelationshipBase : IKtgRelationship {
        public virtual string Name {
            get {
                return this.GetType().Name;
            }
        }

        public virtual bool Default {
            get {
                return false;
            }
        }

        public abstract string ShortDescription {
            get;
        }

        internal KtgRelationshipBase() {
        }

        public override string ToString() {
            return Name;
        }

        public override bool Equals(object obj) {
            return Equals(obj as IKtgRelationship);
        }

        /// <summary>
        /// Accepts any IKtgRelationship, so an implementation with the same Name counts as equal.
        /// </summary>
        public bool Equals(IKtgRelationship obj) {
            if (obj == null) return false;
            return obj.Name == this.Name;
        }

        public override int GetHashCode() {
            return Name.GetHashCode();
        }
    }
}
