/*
 * Null or empty text passes; otherwise every character must be a digit.
 */
using System;
using System.Linq;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Nur Ziffern; ein leerer Text gilt.
	/// </summary>
	public sealed class ValidationStringNumeric : ValidationBase
	{
		public ValidationStringNumeric() { ErrorText = "Es dürfen nur Ziffern eingegeben werden."; }

		public override bool Validate(string value)
		{
			// char.IsDigit takes any Unicode decimal digit: "12" passes, while "-1", "1.5" and "
			// 1" fail.
			return string.IsNullOrEmpty(value) || value.All(char.IsDigit);
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
