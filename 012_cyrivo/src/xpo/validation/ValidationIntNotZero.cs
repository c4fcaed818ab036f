using System;
using static cyrivo.app.CYRIVOExceptions;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Fails zero. A missing int passes only when ParentPO is Nullable, so ParentPO must be set
	/// before a null value arrives.
	/// </summary>
	public sealed class ValidationIntNotZero : ValidationBase
	{
		#region public methods

		public ValidationIntNotZero() { ErrorText = "Der Wert darf nicht '0' sein"; }

		public override bool Validate(Int32? value)
		{
			if (!value.HasValue && this.ParentPO.Nullable)
				return true;

			return (value.HasValue && value.Value != 0);
		}

		#endregion public methods
		#region Properties

		public override Type ValueType
		{
			get { return typeof(System.Int32); }
		}

		#endregion 

	}
}
