using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Mindestwert (ohne Angabe 0); ein leerer Wert gilt, wenn das Feld leer sein darf.
	/// </summary>
	public sealed class ValidationIntMin : ValidationBase
	{
		private readonly int _Argument;

		public ValidationIntMin() : this(0) { }

		public ValidationIntMin(int arg)
		{
			_Argument = arg;
			ErrorText = string.Format("Der Wert muss größer oder gleich {0} sein.", arg);
		}

		public int MinValue
		{
			get { return _Argument; }
		}

		public override bool Validate(int? value)
		{
			if (!value.HasValue)
				return ParentPO == null || ParentPO.Nullable;
			return value.Value >= _Argument;
		}

		public override Type ValueType
		{
			get { return typeof(System.Int32); }
		}
	}
}
