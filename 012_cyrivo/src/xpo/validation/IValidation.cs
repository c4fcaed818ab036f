/*
 * Validator contract: one Validate overload per nullable value type, plus the error text and
 * severity reported on failure.
 */
using System;

namespace cyrivo.xpo.validation
{
	public interface IValidation : IDisposable
	{
		Type ValueType { get; }
		string ErrorText { get; set; }
		ValidationSeverity Severity { get; set; }
		bool Validate(bool? value);
		bool Validate(DateTime? value);
		bool Validate(string value);
		bool Validate(double? value);
		bool Validate(float? value);
		bool Validate(int? value);
		bool Validate(long? value);
		bool Validate(decimal? value);
	}
}
