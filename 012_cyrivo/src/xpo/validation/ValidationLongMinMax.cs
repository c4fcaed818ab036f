/*
 * Inclusive lower and upper bounds for long values. An empty value passes, unlike
 * ValidationIntMin, which consults its parent property.
 */
using System;

namespace cyrivo.xpo.validation
{
	public sealed class ValidationLongMin : ValidationBase
	{
		public ValidationLongMin(long arg)
		{
			MinValue = arg;
			ErrorText = string.Format("Der Wert muss größer oder gleich {0} sein.", arg);
		}

		public long MinValue { get; }

		public override bool Validate(long? value)
		{
			return !value.HasValue || value.Value >= MinValue;
		}

		public override Type ValueType
		{
			get { return typeof(System.Int64); }
		}
	}

	public sealed class ValidationLongMax : ValidationBase
	{
		public ValidationLongMax(long arg)
		{
			MaxValue = arg;
			ErrorText = string.Format("Der Wert muss kleiner oder gleich {0} sein.", arg);
		}

		public long MaxValue { get; }

		public override bool Validate(long? value)
		{
			// With MaxValue 100, 100 passes and 101 fails; null is treated as nothing to check.
			return !value.HasValue || value.Value <= MaxValue;
		}

		public override Type ValueType
		{
			get { return typeof(System.Int64); }
		}
	}
}
