/*
 * Holds a referrer's key, group caption, name, address, phone and VPNr as a read-only value,
 * filled from a Zuweiser or loaded by key. The group caption depends on whether Arzt or
 * KrankenAnstalt is set, and a referrer with neither throws. A null or new source, and the Empty
 * value, keep key -1 and null fields. Equality and hashing use only the key.
 */
using System;

namespace cyrivo.app.core
{
    public sealed class ZuweiserEditValue
    {
        ZuweiserEditValue()
        {
            Oid = -1;
        }

        public ZuweiserEditValue(Zuweiser zuweiser)
            : this()
        {
            if (zuweiser == null || zuweiser.IsNew)
            {
                Oid = -1;
                return;
            }

            // Arzt is checked first, so it wins when both are set; with neither set, the
            // ArgumentNullException leaves no field assigned beyond Oid = -1.
            if (zuweiser.Arzt != null)
                Group = CaptionZuweisendeAErzte;
            else if (zuweiser.KrankenAnstalt != null)
                Group = CaptionKrankenanstalten;
            else
                throw new ArgumentNullException();

            this.Oid = zuweiser.Oid;
            this.FullName = zuweiser.FullName;

            this.Adresse = zuweiser.Adresse;
            this.Telefon = zuweiser.Telefon;
            this.VPNr = zuweiser.VPNr;
        }

        /// <summary>
        /// Loads the Zuweiser by key in a new CYRIVOSession, then applies the rules of the
        /// constructor above.
        /// </summary>
        public ZuweiserEditValue(int oid) : this(cyrivo.xpo.Factory.XPO.GetEOByKey<Zuweiser>(new xpo.CYRIVOSession(), oid))
        {
        }

        public static ZuweiserEditValue Empty
        {
            get { return new ZuweiserEditValue(); }
        }

        /// <summary>
        /// These are non-readonly static fields, so they can be reassigned, and values created
        /// after that get the new caption.
        /// </summary>
        public static string CaptionZuweisendeAErzte = "Zuweisende Ärzte";
        public static string CaptionKrankenanstalten = "Krankenanstalten";

        public int Oid { get; private set; }
        public string Group { get; private set; }
        public string FullName { get; private set; }
        public string Adresse { get; private set; }
        public string Telefon { get; private set; }
        public string VPNr { get; private set; }


        public override bool Equals(object obj)
        {
            return Equals(obj as ZuweiserEditValue);
        }

        public bool Equals(ZuweiserEditValue obj)
        {
            if (obj == null)
            {
                return false;
            }
            return (obj.Oid == Oid);
        } 

        public override int GetHashCode()
        {
            // Adds 493 to the key's hash; an int hashes to itself, so key 12 gives 505 and an
            // empty value gives 492.
            return unchecked(17 * 29) + Oid.GetHashCode();
        }
        
        public override string ToString()
        {
            return helper.String.IfNull(FullName);
        }
    }
}
