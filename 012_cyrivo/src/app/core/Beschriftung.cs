/*
 * Declares string and memo property types for labels, codes, names, descriptions and document
 * numbers. Each type only sets input handling or validation rules on its base type in its
 * constructor, and the remaining types keep their base behaviour unchanged.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class Beschriftung : PropertyBaseString
    {
        public Beschriftung() { }
    }
    public class Code : PropertyBaseString
    {
        public Code() { }
    }
    public class Instruktion : PropertyBaseString
    {
        /// <summary>
        /// Incoming text is trimmed before it is stored.
        /// </summary>
        protected Instruktion() { AlwaysTrimInputString = true;  }
    }
    public class Bezeichnung : PropertyBaseString
    {
        /// <summary>
        /// Empty input fails with a German message naming the designation; ShortName below does the
        /// same for the abbreviation.
        /// </summary>
        protected Bezeichnung() { AddValidation("ValidationStringNotEmpty").ErrorText = "Die Bezeichnung darf nicht leer sein!"; }
    }
    public class ShortName : PropertyBaseString
    {
        protected ShortName() { AddValidation("ValidationStringNotEmpty").ErrorText = "Das Kürzel darf nicht leer sein!"; }
    }
    public class Beschreibung : PropertyBaseString
    {
        public Beschreibung() { }
    }
    public class TypeName : PropertyBaseString
    {
        public TypeName() { }
    }
    public class Ort : PropertyBaseString
    {
        public Ort() { }
    }
    public class BelegNr : PropertyBaseString
    {
        public BelegNr() { }
    }
    public class Inhalt : PropertyBaseMemo
    {
        public Inhalt() { }
    }
	public class BASE64 : PropertyBaseMemo
	{
		protected BASE64()
		{
			// Empty Base64 content fails validation; no error text is set here.
			AddValidation("ValidationStringNotEmpty");
		}
	}
}
