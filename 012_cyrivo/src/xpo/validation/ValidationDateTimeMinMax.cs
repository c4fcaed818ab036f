using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Grenze eines Datums: ein DateTime oder ein PropertyBaseDateTime, dessen aktuellem Wert die Grenze
	/// folgt. Es zählt nur der Tag; ein leeres Datum und eine leere Grenze gelten.
	/// </summary>
	public abstract class ValidationDateTimeMinMaxBase : ValidationBase
	{
		private readonly DateTime _Argument;
		private readonly PropertyBaseDateTime _ReferenzArgument;

		protected ValidationDateTimeMinMaxBase(DateTime arg)
		{
			_Argument = arg;
		}

		protected ValidationDateTimeMinMaxBase(object arg) : base(arg)
		{
			_ReferenzArgument = arg as PropertyBaseDateTime;
			if (_ReferenzArgument == null)
				_Argument = Convert.ToDateTime(arg);
		}

		public DateTime Argument
		{
			get
			{
				if (_ReferenzArgument != null)
					return _ReferenzArgument.Value ?? DateTime.MinValue;
				return _Argument;
			}
		}

		public override bool Validate(DateTime? value)
		{
			DateTime argument = Argument;
			if (!value.HasValue || value.Value == DateTime.MinValue || argument == DateTime.MinValue)
				return true;
			return pCompare(value.Value.Date, argument.Date);
		}

		protected abstract bool pCompare(DateTime value, DateTime argument);

		public override Type ValueType
		{
			get { return typeof(System.DateTime); }
		}
	}

	/// <summary>
	/// Nicht vor der Grenze; ohne Grenze gilt jedes Datum.
	/// </summary>
	public class ValidationDateTimeMin : ValidationDateTimeMinMaxBase
	{
		public ValidationDateTimeMin() : this(DateTime.MinValue) { }
		public ValidationDateTimeMin(DateTime arg) : base(arg) { ErrorText = "Das Datum ist zu früh."; }
		public ValidationDateTimeMin(object arg) : base(arg) { ErrorText = "Das Datum ist zu früh."; }

		protected override bool pCompare(DateTime value, DateTime argument)
		{
			return value >= argument;
		}
	}

	/// <summary>
	/// Nicht nach der Grenze; ohne Angabe nicht in der Zukunft.
	/// </summary>
	public class ValidationDateTimeMax : ValidationDateTimeMinMaxBase
	{
		public ValidationDateTimeMax() : this(DateTime.Today) { }
		public ValidationDateTimeMax(DateTime arg) : base(arg) { ErrorText = "Das Datum ist zu spät."; }
		public ValidationDateTimeMax(object arg) : base(arg) { ErrorText = "Das Datum ist zu spät."; }

		protected override bool pCompare(DateTime value, DateTime argument)
		{
			return value <= argument;
		}
	}
}
