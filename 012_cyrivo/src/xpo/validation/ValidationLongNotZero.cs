/*
 * Fails a zero Int64. A missing value passes only when ParentPO is Nullable, which requires
 * ParentPO to be set.
 */
using System;

namespace cyrivo.xpo.validation
{
	// Long

	public sealed class ValidationLongNotZero : ValidationBase
	{
		#region public methods

		public ValidationLongNotZero() { ErrorText = "Der Wert darf nicht '0' sein"; }

		public override bool Validate(Int64? value)
		{
			if (!value.HasValue && this.ParentPO.Nullable)
				return true;

			return (value.HasValue && value.Value != 0);
		}

		#endregion public methods

		#region Properties

		public override Type ValueType
		{
			get { return typeof(System.Int64); }
		}

		#endregion 
	}
}
