/*
 * Requires at least one non-whitespace character: null, "" and "  " all fail, and "a" passes.
 */
using System;

namespace cyrivo.xpo.validation
{
	public sealed class ValidationStringNotEmpty : ValidationBase
	{
		public ValidationStringNotEmpty() { ErrorText = "Ein Wert muss angegeben werden."; }

		public override bool Validate(string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
