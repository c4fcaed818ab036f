using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Fails a missing decimal and decimal.MinValue, which the decimal validators treat as empty;
	/// any other value passes, including zero.
	/// </summary>
	public class ValidationDecimalNotEmpty : ValidationBase
	{
		#region ctor

		public ValidationDecimalNotEmpty()
		{
			ErrorText = "Ein Wert muss angegeben werden.";
		}

		#endregion ctor
		#region public methods

		public override bool Validate(decimal? value)
		{
			return (value.HasValue && value > decimal.MinValue);
		}

		#endregion public methods

		#region Properties

		public override Type ValueType
		{
			get { return typeof(System.Decimal); }
		}

		#endregion 
	}
}
