using System;
using System.Collections.Generic;
using System.Linq;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Validierungsfehler, jeder Name und Text einmal.
	/// </summary>
	public class ValidationErrorInfoList : List<ValidationErrorInfo>
	{
		/// <summary>
		/// Jedes Mal eine neue, leere Liste, damit ein Merge keine gemeinsame Liste füllt.
		/// </summary>
		public static ValidationErrorInfoList Empty
		{
			get { return new ValidationErrorInfoList(); }
		}

		public void AddErrorInfo(ValidationErrorInfo errorInfo)
		{
			if (!Contains(errorInfo))
				Add(errorInfo);
		}

		public void Merge(ValidationErrorInfoList list)
		{
			if (list == null)
				return;
			foreach (ValidationErrorInfo errorInfo in list)
			{
				AddErrorInfo(errorInfo);
			}
		}

		public int CountInValid
		{
			get { return this.Count(e => e.Severity == ValidationSeverity.InValid); }
		}

		public int CountWarning
		{
			get { return this.Count(e => e.Severity == ValidationSeverity.Warning); }
		}

		public int CountInformation
		{
			get { return this.Count(e => e.Severity == ValidationSeverity.Information); }
		}

		/// <summary>
		/// Ein Fehler je Zeile.
		/// </summary>
		public override string ToString()
		{
			return string.Join(Environment.NewLine, this.Select(e => e.ErrorText));
		}
	}
}
