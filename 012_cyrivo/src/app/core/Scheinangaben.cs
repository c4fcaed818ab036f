/*
 * Declares one typed property class per Schein field: four dates, two strings and four integers.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
	// Property objects of the Schein fields (the class name is the field name).
	public class VerordnungDatum : PropertyBaseDateTime
	{
		/// <summary>
		/// Protected constructors keep these types from being created with new outside their class
		/// hierarchy.
		/// </summary>
		protected VerordnungDatum() { }
	}
	public class BewilligungDatum : PropertyBaseDateTime
	{
		protected BewilligungDatum() { }
	}
	public class AbgabeDatum : PropertyBaseDateTime
	{
		protected AbgabeDatum() { }
	}
	public class BSYSD : PropertyBaseDateTime
	{
		protected BSYSD() { }
	}
	/// <summary>
	/// Leistung.HasGRUN treats a Diagnose that is null or whitespace as missing.
	/// </summary>
	public class Diagnose : PropertyBaseString
	{
		protected Diagnose() { }
	}
	public class BEWNR : PropertyBaseString
	{
		protected BEWNR() { }
	}
	public class DIAKZ : PropertyBaseInt
	{
		protected DIAKZ() { }
	}
	public class BSART : PropertyBaseInt
	{
		protected BSART() { }
	}
	public class GRUVU : PropertyBaseInt
	{
		protected GRUVU() { }
	}
	/// <summary>
	/// Holds the ID that KATEditValue looks up in KATList.
	/// </summary>
	public class KATID : PropertyBaseInt
	{
		protected KATID() { }
	}
}
