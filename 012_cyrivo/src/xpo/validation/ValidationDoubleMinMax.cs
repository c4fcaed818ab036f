/*
 * Inclusive lower and upper bounds for double values. An empty value always passes, and the bound
 * is shown in the error text.
 */
using System;

namespace cyrivo.xpo.validation
{
	public sealed class ValidationDoubleMin : ValidationBase
	{
		public ValidationDoubleMin(double arg)
		{
			MinValue = arg;
			ErrorText = string.Format("Der Wert muss größer oder gleich {0} sein.", arg);
		}

		public double MinValue { get; }

		public override bool Validate(double? value)
		{
			// NaN fails because every comparison with NaN is false. With MinValue 0, -0.1 fails
			// and 0 passes.
			return !value.HasValue || value.Value >= MinValue;
		}

		public override Type ValueType
		{
			get { return typeof(System.Double); }
		}
	}

	public sealed class ValidationDoubleMax : ValidationBase
	{
		public ValidationDoubleMax(double arg)
		{
			MaxValue = arg;
			ErrorText = string.Format("Der Wert muss kleiner oder gleich {0} sein.", arg);
		}

		public double MaxValue { get; }

		public override bool Validate(double? value)
		{
			return !value.HasValue || value.Value <= MaxValue;
		}

		public override Type ValueType
		{
			get { return typeof(System.Double); }
		}
	}
}
