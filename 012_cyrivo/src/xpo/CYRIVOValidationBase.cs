using cyrivo.xpo.validation;

namespace cyrivo.xpo
{
	/// <summary>
	/// Regel über ein ganzes Objekt (nicht über ein einzelnes PO); verletzt ist sie standardmäßig ungültig.
	/// </summary>
	public abstract class CYRIVOValidationBase
	{
		protected CYRIVOValidationBase(CYRIVOObject validable)
		{
			Validable = validable;
			Severity = ValidationSeverity.InValid;
		}

		public CYRIVOObject Validable { get; }

		public string ErrorText { get; set; }

		public ValidationSeverity Severity { get; set; }

		public abstract bool Validate();

		public virtual ValidationErrorInfo ValidationErrorInfo
		{
			get { return new ValidationErrorInfo(Validable == null ? "" : Validable.GetType().Name, ErrorText, Severity); }
		}
	}
}
