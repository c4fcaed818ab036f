/*
 * Collects the rules an object states about itself and checks them on demand. IsValid and
 * ErrorInfoList call Validate afresh on every rule, so their results follow the object's current
 * state and nothing is cached.
 */
using System;
using System.Collections.Generic;
using cyrivo.xpo.validation;

namespace cyrivo.xpo
{
	/// <summary>
	/// Die Regeln, die ein Objekt in OnValidating über sich selbst aufstellt.
	/// </summary>
	public sealed class CYRIVOValidationList : IDisposable
	{
		private readonly List<CYRIVOValidationBase> _Validations = new List<CYRIVOValidationBase>();

		public void AddCYRIVOValidation(CYRIVOValidationBase validation)
		{
			_Validations.Add(validation);
		}

		public bool IsEmpty
		{
			get { return _Validations.Count == 0; }
		}

		/// <summary>
		/// Gültig, wenn keine Regel mit dem Schweregrad InValid verletzt ist.
		/// </summary>
		public bool IsValid
		{
			get
			{
				bool result = true;
				foreach (CYRIVOValidationBase validation in _Validations)
				{
					// The loop does not stop at the first failure, so every rule's Validate runs.
					// A failed Warning or Information rule leaves the result true.
					if (!validation.Validate() && validation.Severity == ValidationSeverity.InValid)
						result = false;
				}
				return result;
			}
		}

		public ValidationErrorInfoList ErrorInfoList(string objectName)
		{
			ValidationErrorInfoList result = new ValidationErrorInfoList();
			foreach (CYRIVOValidationBase validation in _Validations)
			{
				if (validation.Validate())
					continue;
				ValidationErrorInfo info = validation.ValidationErrorInfo;
				// A non-null objectName relabels each error but keeps its text and severity.
				result.AddErrorInfo(objectName == null ? info : new ValidationErrorInfo(objectName, info.ErrorText, info.Severity));
			}
			return result;
		}

		public void Dispose()
		{
			_Validations.Clear();
		}
	}
}
