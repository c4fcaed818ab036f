/*
 * Limits a string to at most Argument characters and writes that limit into ErrorText when
 * constructed.
 */
using System;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Höchstens so viele Zeichen, wie das Feld fasst.
	/// </summary>
	public sealed class ValidationStringMax : ValidationBase
	{
		private readonly int _Argument;

		public ValidationStringMax(int arg)
		{
			_Argument = arg;
			ErrorText = string.Format("Der Text darf höchstens {0} Zeichen lang sein.", arg);
		}

		public int Argument
		{
			get { return _Argument; }
		}

		public override bool Validate(string value)
		{
			// Null passes, and Length counts UTF-16 chars: with Argument 5, "Hallo" passes and
			// "Hallo!" fails.
			return value == null || value.Length <= _Argument;
		}

		public override Type ValueType
		{
			get { return typeof(System.String); }
		}
	}
}
