/*
 * Rule that fails when the validated object has no parent under the given name.
 */
namespace cyrivo.xpo
{
	/// <summary>
	/// Das Objekt braucht das angegebene Parent.
	/// </summary>
	public sealed class CYRIVOValidationParentIsNotNull : CYRIVOValidationBase
	{
		private readonly string _ParentName;

		public CYRIVOValidationParentIsNotNull(CYRIVOObject validable, string parentName) : base(validable)
		{
			_ParentName = parentName;
			ErrorText = string.Format("{0} muss angegeben werden.", parentName);
		}

		public override bool Validate()
		{
			// Validable must not be null here, because GetParent is called on it directly.
			return Validable.GetParent(_ParentName) != null;
		}
	}
}
