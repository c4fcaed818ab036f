/*
 * Base for validators. A subclass overrides the Validate overload for its value type, and the
 * others return false, so a value of an unsupported type fails. A validator may hold a linked
 * object, ConjugatedPO, set from a constructor argument that implements IConjugable, and a
 * ParentPO assigned by the owning property code. ValidationErrorInfo combines ParentPO's name with
 * ErrorText and Severity.
 */
using System;
using static cyrivo.app.CYRIVOExceptions;

namespace cyrivo.xpo.validation
{
	public abstract class ValidationBase : IValidation
	{
		#region ctor

		/// <summary>
		/// Severity defaults to InValid; derived constructors set ErrorText afterwards.
		/// </summary>
		protected ValidationBase() { Severity = ValidationSeverity.InValid; }
		
		protected ValidationBase(object arg):this()
		{
			_ConjugatedPO = arg as IConjugable;
		}

		#endregion ctor

		#region public methdos

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		protected bool Disposed { get; private set; }

		protected virtual void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				if (disposing)
				{
					_ParentPO = null;
					// A linked PropertyBase is only detached, while any other linked object is
					// disposed here.
					if (_ConjugatedPO != null && !(_ConjugatedPO is PropertyBase))
					{
						_ConjugatedPO.Dispose();
					}
					_ConjugatedPO = null;
				}
			}
			Disposed = true;	
		}

		public virtual bool Validate(bool? Value) { return false; }
		public virtual bool Validate(DateTime? Value) { return false; }
		public virtual bool Validate(string Value) { return false; }
		public virtual bool Validate(double? Value) { return false; }
		public virtual bool Validate(float? Value) { return false; }
		public virtual bool Validate(int? Value) { return false; }
		public virtual bool Validate(Int64? Value) { return false; }
		public virtual bool Validate(Decimal? Value) { return false; }

		#endregion public methdos

		#region properties

		internal IConjugable ConjugatedPO
		{
			get { return _ConjugatedPO; }
		}

		private IConjugable _ConjugatedPO;

		public PropertyBase ParentPO
		{
			get { return _ParentPO; }
			internal set { _ParentPO = value; }
		}

		private PropertyBase _ParentPO;

		public abstract Type ValueType { get; }

		public virtual string ErrorText { get; set; }

		public virtual ValidationSeverity Severity { get; set; }

		public ValidationErrorInfo ValidationErrorInfo
		{
			// Needs ParentPO to be set; otherwise reading this throws NullReferenceException.
			get { return new ValidationErrorInfo(_ParentPO.Name, ErrorText, Severity); }
		}

		#endregion properties
	}
}
