using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Ein eingegebener Text hat mindestens so viele Zeichen; ein leerer gilt (dafür gibt es ValidationStringNotEmpty).
	/// </summary>
	public sealed class ValidationStringMin : ValidationBase
	{
		private readonly int _Argument;

		public ValidationStringMin(int arg)
		{
			_Argument = arg;
			ErrorText = string.Format("Der Text muss mindestens {0} Zeichen lang sein.", arg);
		}

		public int Argument
		{
			get { return _Argument; }
		}

		public override bool Validate(string value)
		{
			return string.IsNullOrEmpty(value) || value.Length >= _Argument;
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
