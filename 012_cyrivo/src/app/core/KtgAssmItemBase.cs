/*
 * Gives items default metadata: the name of their runtime type, and non-nullable, non-range
 * integer values edited in a combo box. Subclasses override what differs and must supply the
 * description texts. Equality and hashing both rest on Name.
 */
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public abstract class KtgAssmItemBase : IKtgAssmItem, IWWWInterface, IKtg
    {
        /// <summary>
        /// The internal constructor means only types in this assembly can derive from the class.
        /// </summary>
        internal KtgAssmItemBase() { }

        public virtual string Name { get { return GetType().Name; } }
        public virtual bool Default { get { return false; } }
        public abstract string ShortDescription { get; }
        public abstract string DisplayText { get; }
        public virtual bool IsRange { get { return false; } }
        public virtual bool IsNumeric { get { return true; } }
        /// <summary>
        /// Follows ValueType, so a subclass that only overrides ValueType to decimal also gets true
        /// here.
        /// </summary>
        public bool IsDecimal { get { return ValueType == typeof(decimal); } }
        public virtual bool Nullable { get { return false; } }
        public virtual string DefaultValue { get { return null; } }
        public virtual string NullValue { get { return null; } }
        public virtual AssmItemEditorType EditorType { get { return AssmItemEditorType.ComboBox; } }
        public virtual Type ValueType { get { return typeof(int); } }

        public override string ToString()
        {
            return DisplayText;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KtgAssmItemBase);
        }

        /// <summary>
        /// Items are equal when their Names match, whatever their other properties are. Two
        /// instances of the same class match by default.
        /// </summary>
        public bool Equals(KtgAssmItemBase obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj.Name == Name;
        }

        public override int GetHashCode()
        {
            // Hashing Name keeps this consistent with Equals. A subclass whose Name returns null
            // makes this call throw.
            return Name.GetHashCode();
        }
    }
}
