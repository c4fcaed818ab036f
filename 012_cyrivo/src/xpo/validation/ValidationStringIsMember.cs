/*
 * Passes a string only if it equals the text of an item in the list given to the constructor; a
 * null list fails every value.
 */
using System;
using System.Collections;
using cyrivo.helper;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Kläraung ob der Inhalt des Validierungsobjekt, ein Member der übergebenden Collection ist ('IN' etc.).
	/// </summary>
	public class ValidationStringIsMember : ValidationBase
	{
		#region ctor

		private IEnumerable _List;

		public ValidationStringIsMember(IEnumerable arg)
		{
			ErrorText = "Die Eingabe stimmt mit der Liste nicht überein";
			_List = arg;
		}
		#endregion ctor

		#region public methods

		protected override void Dispose(bool disposing)
		{
			_List = null;
			base.Dispose(disposing);
		}

		public override bool Validate(string value)
		{
			if (_List == null) return false;

			foreach (var item in _List)
			{
				// Each item is turned to text by IfNull and compared case-sensitively, so "abc"
				// does not match an item "ABC", and a null value matches nothing.
				if (cyrivo.helper.String.IfNull(item).Equals(value)) return true;
			}
			return false;
		}

		#endregion public methods

		#region Properties

		public override Type ValueType
		{ 
			get { return typeof(System.String); } 
		}

		#endregion 
	}
}
