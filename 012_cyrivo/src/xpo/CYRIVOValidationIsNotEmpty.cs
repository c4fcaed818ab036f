namespace cyrivo.xpo
{
	/// <summary>
	/// Das Objekt muss vorhanden und ausgefüllt sein.
	/// </summary>
	public sealed class CYRIVOValidationIsNotEmpty : CYRIVOValidationBase
	{
		public CYRIVOValidationIsNotEmpty(CYRIVOObject validable) : base(validable)
		{
			ErrorText = "Die Angabe fehlt.";
		}

		public override bool Validate()
		{
			return Validable != null && !Validable.IsEmpty;
		}
	}
}
