using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Ein Text darf keine Tabulatoren enthalten (sie brechen Exporte und Listen).
	/// </summary>
	public sealed class ValidationStringTabulator : ValidationBase
	{
		public ValidationStringTabulator() { ErrorText = "Der Text darf keine Tabulatoren enthalten."; }

		public override bool Validate(string value)
		{
			return value == null || value.IndexOf('\t') < 0;
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
