using System;
using cyrivo.helper;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Das Wert-Objekt liefert einen Wert <B>ODER</b> Null.
	/// </summary>
	public class ValidationStringAllesOderNichts : ValidationBase
	{
		#region ctor

		public ValidationStringAllesOderNichts(PropertyBaseString arg)
		{
			_POReferenz = arg;
		}
		#endregion ctor

		#region public methods

		protected override void Dispose(bool disposing)
		{
			_POReferenz = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Passes when both strings are blank after trimming or both are non-blank; e.g. a filled
		/// value with a blank reference fails.
		/// </summary>
		public override bool Validate(string value)
		{
			if (_POReferenz == null) return false;
			int iLen = cyrivo.helper.String.IfNull(value).Trim().Length;
			int iLen2 = cyrivo.helper.String.IfNull(_POReferenz.Value).Trim().Length;
			if (iLen == 0 & iLen2 == 0) return true;	// Neu anlegen (Anlage Entry)
			if (iLen > 0 & iLen2 > 0) return true;		// Änderung eines Eintrags (Editierung eines Entry)
			// Alles Andere ist falsch, d.h. eine der beiden Bedingung*en muß erfüllt sein:
			return false;
		}
		#endregion public methods 

		#region properties

		private PropertyBaseString _POReferenz;

		public override Type ValueType
		{ 
			get { return typeof(System.String); } 
		}
		#endregion properties

	}
}
