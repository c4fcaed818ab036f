/*
 * Immutable result of a failed check that carries the property name, the message and the severity.
 * Equality and the hash use only Name and ErrorText, so the same message at another severity
 * compares as equal.
 */
using System;

namespace cyrivo.xpo.validation
{
	public struct ValidationErrorInfo
	{
		#region fields

		public readonly ValidationSeverity Severity;

		#endregion fields

		#region ctor

		/// <summary>
		/// The short form leaves Name empty.
		/// </summary>
		internal ValidationErrorInfo(string errortext, ValidationSeverity severity):this("", errortext, severity) { }
		internal ValidationErrorInfo(string name, string errortext, ValidationSeverity severity)
		{
			_Name = name;
			_ErrorText = errortext;
			Severity = severity;
		}

		#endregion ctor

		#region public properties

		public string Name { get { return _Name; } }

		public string ErrorText { get { return _ErrorText; } }

		#endregion public properties

		#region private fields

		private string _Name;
		private string _ErrorText;

		#endregion private fields

		#region private methods

		public override bool Equals(object obj)
		{
			// Exact type check, so only a boxed ValidationErrorInfo can be equal.
			if ((obj == null) || !obj.GetType().Equals(typeof(ValidationErrorInfo)))
			{
				return false;

			}
			else
			{
				return this.Equals((ValidationErrorInfo)obj);
			}
		}

		public bool Equals(ValidationErrorInfo obj)
		{

			return (obj.Name == this.Name)
				&& (obj.ErrorText == this.ErrorText);
		}

		public override int GetHashCode()
		{
			// Starts at 17 and folds in each non-null field with factor 29, so a null field adds
			// nothing.
			int hash = 17;
			if (_ErrorText != null)
				hash = hash * 29 + _ErrorText.GetHashCode();
			if (_Name != null)
				hash = hash * 29 + _Name.GetHashCode();
			return hash;
		}

		public override string ToString()
		{
			return this.ErrorText;
		}

		#endregion private methods
	}
}
