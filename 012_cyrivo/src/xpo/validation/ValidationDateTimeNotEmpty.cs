/*
 * Rule that a date field must be filled, checked only through the DateTime? overload and reporting
 * DateTime as its value type.
 */
using System;

namespace cyrivo.xpo.validation
{
	public class ValidationDateTimeNotEmpty : ValidationBase
	{
		public ValidationDateTimeNotEmpty() { ErrorText = "Ein Datum muss angegeben werden."; }

		/// <summary>
		/// Null und DateTime.MinValue gelten als leer.
		/// </summary>
		public override bool Validate(DateTime? value)
		{
			return value.HasValue && value.Value > DateTime.MinValue;
		}

		public override Type ValueType
		{
			get { return typeof(System.DateTime); }
		}
	}
}
