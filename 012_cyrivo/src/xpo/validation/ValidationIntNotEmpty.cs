using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Fails a missing int and int.MinValue, which the int checks treat as empty; any other value
	/// passes, zero included.
	/// </summary>
	public class ValidationIntNotEmpty : ValidationBase
	{
		#region ctor

		public ValidationIntNotEmpty()
		{
			ErrorText = "Ein Wert muss angegeben werden.";
		}

		#endregion ctor
		#region public methods

		public override bool Validate(int? value)
		{
			return (value.HasValue && value > int.MinValue);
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
