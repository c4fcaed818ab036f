/*
 * Accepts null, empty, or text shaped like an e-mail address; anything else fails with the fixed
 * ErrorText.
 */
using System;
using System.Text.RegularExpressions;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Form einer E-Mail-Adresse (name@domain.tld); ein leerer Text gilt.
	/// </summary>
	public sealed class ValidationStringEmail : ValidationBase
	{
		public ValidationStringEmail() { ErrorText = "Die E-Mail-Adresse ist ungültig."; }

		public override bool Validate(string value)
		{
			return string.IsNullOrEmpty(value) || Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
