/*
 * Abstract base for professions whose identity is their Name: equality and hash use only Name, so
 * any IProfession with the same name counts as equal, even one of a different class. The internal
 * constructor keeps subclasses inside this assembly.
 */
using DevExpress.Xpo;

using cyrivo.xpo;

namespace cyrivo.app.core {
    abstract public class ProfessionBase : IProfession, IWWWInterface {
        public static IProfession Empty {
            get {
                // A new instance is built on every access, so callers should compare against Empty
                // with Equals, not by reference.
                return new NonProfession();
            }
        }
        internal ProfessionBase() {
        }

        public virtual int FACHCode {
            get {
                return 0;
            }
        }
        public virtual bool Default {
            get {
                return false;
            }
        }

        abstract public string Name {
            get;
        }
        abstract public string ShortDescription {
            get;
        }

        public override string ToString() {
            return Name;
        }
        public override bool Equals(object obj) {
            return Equals(obj as IProfession);
        }
        public bool Equals(IProfession obj) {
            if (obj == null) return false;
            return obj.Name == Name;
        }

        public override int GetHashCode() {
            return Name.GetHashCode();
        }

        public static readonly string NonProfessionName = "Non-Profession";
    }
}
