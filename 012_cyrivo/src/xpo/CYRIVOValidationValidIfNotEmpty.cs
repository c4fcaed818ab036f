namespace cyrivo.xpo
{
	/// <summary>
	/// Ein leeres Objekt (z.B. eine nicht ausgefüllte Adresse) ist gültig, ein ausgefülltes muss gültig sein.
	/// </summary>
	public sealed class CYRIVOValidationValidIfNotEmpty : CYRIVOValidationBase
	{
		public CYRIVOValidationValidIfNotEmpty(CYRIVOObject validable) : base(validable)
		{
			ErrorText = string.Format("{0} ist unvollständig.", validable.GetType().Name);
		}

		public override bool Validate()
		{
			return Validable.IsEmpty || Validable.IsValid;
		}
	}
}
