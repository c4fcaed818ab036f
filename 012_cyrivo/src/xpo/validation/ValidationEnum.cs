/*
 * Accepts an int only if it is a defined value of the enum type given to the constructor; a
 * missing value passes exactly when ParentPO is Nullable.
 */
using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Klärung ob der Inhalt des Validierungsobjekt ein definierter Wert des übergebenen Enum-Typs ist.
	/// </summary>
	public sealed class ValidationEnum: ValidationBase
	{
		#region ctor

		private Type _arg;
		private const string _DefaultErrorText = "Der Wert ist in der Liste nicht enthalten.";

		public ValidationEnum(Type typeEnum)
		{
			_arg = typeEnum;
			ErrorText = _DefaultErrorText;
		}
		#endregion ctor

		#region public methods

		protected override void Dispose(bool disposing)
		{
			_arg = null;
			base.Dispose(disposing);
		}

		public override bool Validate(Int32? value)
		{
			if(!value.HasValue)
				return this.ParentPO.Nullable;

			// Enum.IsDefined matches single named values, so with members 0, 1 and 2 the value 3
			// fails, as does a combination of flags.
			return System.Enum.IsDefined(_arg, ((Int32)value));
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
