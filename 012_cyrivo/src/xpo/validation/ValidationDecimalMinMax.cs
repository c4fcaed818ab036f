/*
 * Lower and upper decimal bounds share one base. The limit is either a fixed decimal or comes from
 * a linked object, and decimal.MinValue is the empty marker for both the checked value and the
 * limit. With a linked object the limit and the error text are refreshed on each Validate, so a
 * bound that follows another property stays current. Subclasses call base.Validate first and
 * compare only when it returns false.
 */
using System;
using cyrivo.helper;

namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Base-Klasse für andere Dezimalvalidierungen.
	/// </summary>
	public abstract class ValidationDecimalMinMaxBase : ValidationBase
	{
		#region ctor

		/// <summary>
		/// Zero becomes the limit, so a parameterless ValidationDecimalMin rejects negative values.
		/// </summary>
		public ValidationDecimalMinMaxBase() : this(decimal.Zero) { }

		public ValidationDecimalMinMaxBase(decimal arg)
		{
			_Argument = arg;
			pSetErrorText();
		}

		/// <summary>
		/// When arg is a PropertyBaseDecimal the limit follows that property's Value; otherwise arg
		/// is converted through Numeric.SafeConvertToDecimal again on each refresh.
		/// </summary>
		public ValidationDecimalMinMaxBase(object arg) : base(arg)
		{
			_ReferenzArgument = arg;
			pGetValidationValueFromObject();
			pSetErrorText();
		}
		#endregion ctor

		#region Properties

		#region _Argument

		/// <summary>
		/// MinValue here means no limit, and Validate then accepts any value.
		/// </summary>
		private decimal _Argument = decimal.MinValue;

		public decimal Argument
		{
			get
			{
				if (_ReferenzArgument != null)
				{
					pGetValidationValueFromObject();
				}
				return _Argument;
			}
		}

		#endregion _Argument

		#region _ReferenzArgument

		private object _ReferenzArgument;
		#endregion _ReferenzArgument

		public override Type ValueType
		{
			get { return typeof(System.Decimal); }
		}

		#endregion Properties

		#region public methods

		protected override void Dispose(bool disposing)
		{
			_ReferenzArgument = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// muß vererbt werden
		/// </summary>
		protected abstract string DefaultErrorText { get; }

		#endregion public methods

		#region private methods

		private void pGetValidationValueFromObject()
		{
			if (ConjugatedPO is PropertyBaseDecimal)
			{
				// An empty linked property yields MinValue, which turns the check off.
				_Argument = (ConjugatedPO as PropertyBaseDecimal).Value ?? decimal.MinValue;
			}
			else
				_Argument = Numeric.SafeConvertToDecimal(_ReferenzArgument);
		}

		/// <summary>
		/// The text is rebuilt while it starts with the default prefix, so a custom ErrorText stays
		/// as set and the generated one tracks the limit. A limit of 5 in ValidationDecimalMin
		/// gives "Der Wert muss größer oder gleich 5 sein.".
		/// </summary>
		private void pSetErrorText()
		{
			if (string.IsNullOrEmpty(ErrorText))
			{
				ErrorText = string.Format("{0}{1} sein.", DefaultErrorText, _Argument);
			}
			if (ErrorText.StartsWith(DefaultErrorText))
			{
				ErrorText = string.Format("{0}{1} sein.", DefaultErrorText, _Argument);
			}
		}

		#endregion private methods

		/// <summary>
		/// true means accepted without comparing: the value is missing or MinValue, or there is no
		/// limit. Value 3 with limit MinValue returns true; value 3 with limit 5 returns false,
		/// leaving the compare to the subclass.
		/// </summary>
		public override bool Validate(decimal? value)
		{
			if (!value.HasValue || value == decimal.MinValue)
				return true;

			if (_ReferenzArgument != null)
			{
				pGetValidationValueFromObject();
				pSetErrorText();
			}

			if (_Argument == decimal.MinValue)
				return true;

			return false; //wird in Childklassen überschreiben

		}
	}

	public class ValidationDecimalMin : ValidationDecimalMinMaxBase
	{
		#region public methods
		public ValidationDecimalMin() { }
		public ValidationDecimalMin(decimal arg) : base(arg) { }
		public ValidationDecimalMin(object arg) : base(arg) { }

		#endregion public methdos

		#region private methods
		protected override string DefaultErrorText
		{
			get { return "Der Wert muss größer oder gleich "; }
		}
		#endregion private methods

		public override bool Validate(decimal? value)
		{
			if (base.Validate(value))
			{
				return true;
			}
			// Reached only with a value present; with limit 5, value 5 passes and 4.99 fails.
			return ((decimal)value) >= Argument;
		}

		public decimal MinValue
		{
			get { return this.Argument; }
		}
	}

	public class ValidationDecimalMax : ValidationDecimalMinMaxBase
	{	
		#region public methods
		public ValidationDecimalMax() { }
		public ValidationDecimalMax(decimal arg) : base(arg) { }
		public ValidationDecimalMax(object arg) : base(arg) { }
		
		#endregion public methdos
		#region private methods

		protected override string DefaultErrorText
		{
			get { return "Der Wert muss kleiner oder gleich "; }
		}

		#endregion private methods

		public override bool Validate(decimal? value)
		{
			if (base.Validate(value))
			{
				return true;
			}
			// With limit 10, value 10 passes and 10.01 fails.
			return ((decimal)value) <= Argument;
		}

		public decimal MaxValue
		{
			get { return this.Argument; }
		}

	}
}
