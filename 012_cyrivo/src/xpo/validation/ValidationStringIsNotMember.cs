/*
 * Passes a string only if no item's text equals it, the reverse of ValidationStringIsMember; a
 * null list accepts every value.
 */
using System;
using System.Collections;
using cyrivo.helper;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Kläraung ein Member der übergebenden Collection <B>NICHT</b> vorkommt ('NOT IN').
	/// </summary>
	public class ValidationStringIsNotMember : ValidationBase
	{
		#region ctor

		private IEnumerable _List;

		public ValidationStringIsNotMember(IEnumerable arg)
		{
			ErrorText = "Die Eingabe ist bereits vorhanden";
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
			if (_List == null) return true;

			foreach (var item in _List)
			{
				// The comparison is case-sensitive, so with an item "Abc" the value "abc" still
				// passes.
				if (cyrivo.helper.String.IfNull(item).Equals(value))
					return false;
			}
			return true;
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
