/*
 * Models typed values stored on a CYRIVOObject parent as property objects that read and write
 * through the parent's Peek and Push methods and check the value against a table of named
 * validation objects. Reading IsValid drives a visitor round trip: the subclass's Accept calls
 * back the Visit overload for its own type, which runs every validation against the typed Value
 * and collects error info. A validation whose argument is another property links the two through
 * ConjugatePO, so validating one raises change notifications on the other. The subclasses per
 * value type add nullable handling, dirty tracking against the parent's original value and range
 * accessors.
 */
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace cyrivo.xpo
{
    #region PropertyBase
    /// <summary>
    /// Base of all typed properties. The validation result lives in _IsValid and
    /// _ValidationErrorInfoList, both rewritten on each IsValid read, so error information is only
    /// current after IsValid or GetError has run.
    /// </summary>
    public abstract class PropertyBase : BindableBase, IProperty, IConjugable, IDisposable, IValidatorPO, validation.IValidationErrorInfo
    {
        validation.ValidationErrorInfoList _ValidationErrorInfoList;
        /// <summary>
        /// Properties used as validation arguments; each is invalidated after this property has
        /// validated.
        /// </summary>
        ConjugatePO _ConjugateWithOtherPO = new ConjugatePO();
        /// <summary>
        /// True while linked properties are being invalidated, so a nested IsValid read set off by
        /// their change notifications does not start the cascade again.
        /// </summary>
        bool _DoNotOverflow;
        /// <summary>
        /// Result of the current validation pass; it starts true and is only ever lowered by
        /// pSetIsValidAndErrorInfo.
        /// </summary>
        bool _IsValid = true;
        /// <summary>
        /// Guards InValidate against re-entry while its change notification is being handled.
        /// </summary>
        bool _InValidateInLoop;

        [Browsable(false)]
        public abstract bool HasValue { get; }
        [Browsable(false)]
        public abstract bool IsDirty { get; }
        public abstract Type ValueType { get; }

        /// <summary>
        /// Defaults: nullable, empty NullText, no validations. Subclass constructors that call
        /// AddValidation run after this, so VOTable already exists when they do.
        /// </summary>
        protected PropertyBase()
        {
            Nullable = true;
            NullText = string.Empty;
            VOTable = new Dictionary<string, validation.ValidationBase>();
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected bool Disposed { get; private set; }
        /// <summary>
        /// The Disposed flag is set in finally, so even if a validation's Dispose throws, the
        /// object counts as disposed and later calls skip the cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.Disposed)
                {
                    if (disposing)
                    {
                        // Value accessors that dereference Parent cannot be used after this point.
                        this.Parent = null;

                        foreach (var vo in VOTable)
                        {
                            vo.Value.Dispose();
                        }
                        VOTable.Clear();
                    }
                }
            }
            finally
            {
                Disposed = true;
            }
        }
        public CYRIVOObject Parent { get; internal set; }
        internal Dictionary<string, validation.ValidationBase> VOTable { get; private set; }
        /// <summary>
        /// Used as the key for every Peek and Push on the parent, so the concrete class name must
        /// match the name of the stored member; two instances of one class share the same name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return this.GetType().Name;
            }
        }
        public bool Nullable { get; set; }
        public string NullText { get; set; }
        /// <summary>
        /// Throws KeyNotFoundException for a name that was never added; ContainsThisValidation
        /// tells beforehand.
        /// </summary>
        public validation.ValidationBase this[string validationName]
        {
            get
            {
                return VOTable[validationName];
            }
        }
        public validation.ValidationBase Validation(string validationName)
        {
            return this[validationName];
        }
        public bool ContainsThisValidation(string validationName)
        {
            return VOTable.ContainsKey(validationName);
        }
        public validation.ValidationBase AddValidation(string validationname)
        {
            return AddValidation(validationname, null);
        }
        /// <summary>
        /// Replaces any validation of the same name, so adding twice keeps only the newer one and
        /// releases the older one's link to its argument.
        /// </summary>
        public validation.ValidationBase AddValidation(string validationname, object arg)
        {
            RemoveValidation(validationname);
            // The factory builds the validation from its name; arg is its parameter, which may be
            // a plain value or another property.
            validation.ValidationBase vob = Factory.XPO.NewVO(validationname, arg);
            // The validation's value type must equal the property's, e.g. a decimal validation on
            // a PropertyBaseInt throws. This check runs after RemoveValidation, so a mismatch
            // leaves the property without any validation of that name.
            if (! vob.ValueType.Equals(this.ValueType))
            {
                throw new CYRIVOObjectException("Property und Validierung stimmen im Type nicht überein!");
            }
            vob.ParentPO = this;
            VOTable.Add(validationname, vob);
            // If arg is itself a property, it is linked so that each IsValid read here also
            // invalidates it; Conjugate ignores every other argument.
            _ConjugateWithOtherPO.Conjugate(arg);
            return vob;
        }
        public void RemoveValidation(string validationname)
        {
            if (!VOTable.ContainsKey(validationname))
            {
                return;
            }
            validation.ValidationBase vob = VOTable[validationname];
            // Unlinks the property that served as argument before the validation is disposed; a
            // name that is not present makes the whole call a no-op.
            _ConjugateWithOtherPO.Disjugate(vob.ConjugatedPO);
            vob.Dispose();
            VOTable.Remove(validationname);
        }
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Reset before every pass because the Visit methods only lower it. The Accept call
                // that follows is double dispatch: the subclass calls back the Visit overload for
                // its own value type, which reruns all validations.
                _IsValid = true;
                ((IValidablePO)this).Accept(this);
                // Linked properties are told to refresh after this property's result is known, so
                // bindings on properties used as validation arguments re-read their own state.
                pInvalidateConjugatedPO();
                return _IsValid;
            }
        }
        private void pInvalidateConjugatedPO()
        {
            // Skipped when nothing is linked or when a cascade is already running further up the
            // call stack.
            if ((_ConjugateWithOtherPO.Count > 0) && !_DoNotOverflow)
            {
                _DoNotOverflow = true;
                _ConjugateWithOtherPO.InValidateConjugatedPO();
                _DoNotOverflow = false;
            }
        }
        /// <summary>
        /// Rebuilds the error list from scratch, then runs every validation against the current
        /// typed value, and each failure adds its error info. The other Visit overloads do the same
        /// for their own value types.
        /// </summary>
        void IValidatorPO.Visit(PropertyBaseString propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseDateTime propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseDouble propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseLong propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseInt propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseBool propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        void IValidatorPO.Visit(PropertyBaseDecimal propertybase)
        {
            this._ValidationErrorInfoList = new validation.ValidationErrorInfoList();
            var enumerator = this.VOTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var vb = enumerator.Current.Value;
                if (!vb.Validate(propertybase.Value))
                {
                    pSetIsValidAndErrorInfo(enumerator.Current);
                }
            }
        }
        /// <summary>
        /// Every failing validation contributes error info, but only severity InValid clears
        /// _IsValid; a failure with any other severity reports an error yet leaves the property
        /// valid.
        /// </summary>
        private void pSetIsValidAndErrorInfo(KeyValuePair<string, validation.ValidationBase> item)
        {
            _ValidationErrorInfoList.AddErrorInfo(item.Value.ValidationErrorInfo);
            _IsValid &= !(item.Value.Severity == validation.ValidationSeverity.InValid);
        }
        /// <summary>
        /// Raises PropertyChanged for Value and Enabled so bindings re-read the property. A call
        /// made while that notification is still being handled returns at once, which stops loops
        /// between linked properties.
        /// </summary>
        public void InValidate()
        {
            if (_InValidateInLoop)
            {
                return;
            }

            try
            {
                _InValidateInLoop = true;
                OnPropertyChanged();
            }
            finally
            {
                _InValidateInLoop = false;
            }
        }
        /// <summary>
        /// Name that ConjugatePO uses to keep linked properties unique; it is the same as
        /// PropertyName.
        /// </summary>
        public string Name
        {
            get { return this.PropertyName; }
        }
        validation.ValidationErrorInfoList validation.IValidationErrorInfo.GetError()
        {
            return ((validation.IValidationErrorInfo)this).GetError(null);
        }
        /// <summary>
        /// objectname is not used. Reading IsValid reruns validation, so the returned list reflects
        /// the current value.
        /// </summary>
        validation.ValidationErrorInfoList validation.IValidationErrorInfo.GetError(string objectname)
        {
            bool isValid = this.IsValid;
            return _ValidationErrorInfoList;
        }
        /// <summary>
        /// Read-only in effect: the setter discards its value, and the getter follows the owner's
        /// editability, which needs a Parent.
        /// </summary>
        public bool Enabled { get => this.IsEditable; set { } }
        /// <summary>
        /// The Value setters of all subclasses consult this as well and skip writes without notice
        /// when it is false.
        /// </summary>
        protected virtual bool IsEditable
        {
            get { return this.Parent.IsEditable; }
	    }
    }
    #endregion
    #region PropertyBaseDateTime
    /// <summary>
    /// Date and time property stored on the parent as a tick count. It also implements
    /// IConvertible: its numeric conversions yield the Ticks of the value, and an empty value
    /// converts like DateTime.MinValue.
    /// </summary>
    public abstract class PropertyBaseDateTime : PropertyBase, IValidablePO, IConvertible
    {
        internal DateTime _MinValue = new DateTime(0L);
        internal DateTime _MaxValue = new DateTime(0L);

        protected PropertyBaseDateTime() : base() { }

        [Browsable(true)]
        [DefaultValue(0)]
        public virtual DateTime? Value
        {
            get
            {
                // The parent supplies ticks, and null means no date; for example, ticks 0 give
                // DateTime.MinValue. Parent is not checked for null here.
                long? value = (long?)Parent.PeekPropertyValueNumeric(this.PropertyName);
                if (!value.HasValue)
                    return null;

                return new DateTime(value.Value);
            }
            set
            {
                // For nullable properties DateTime.MinValue is the empty marker and is stored as
                // null, so a control that shows MinValue for an empty field does not create a
                // change.
                if (Nullable)
                {
                    if (value.HasValue && value == DateTime.MinValue)
                    {
                        value = null;
                    }
                }
                // Unchanged values and non-editable owners are dropped without notice or
                // exception; the push happens only when both tests pass.
                if (Value == value || !IsEditable)
                {
                    return;
                }
                // Pushes the DateTime? itself; converting it to the stored representation is up to
                // the parent.
                Parent.PushPropertyValue(this.PropertyName, value);
            }
        }
        public DateTime? OriginalValue
        {
            get
            {
                // Unlike Value, this getter tolerates a missing parent and then reports no
                // original.
                if (Parent == null)
                {
                    return null;
                }

                long? value = (long?)Parent.PeekOriginalPropertyValueNumeric(this.PropertyName);
                if (!value.HasValue)
                    return null;

                return new DateTime(value.Value);
            }
        }
        /// <summary>
        /// A difference in presence is dirty, two nulls are clean, and otherwise the dates are
        /// compared exactly, e.g. an original of 10:00 and a current value of 10:00 plus one tick
        /// is dirty.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                DateTime? originalValue = OriginalValue;
                DateTime? value = Value;
                if (originalValue.HasValue != value.HasValue)
                {
                    return true;
                }
                if (!originalValue.HasValue)
                {
                    return false;
                }
                return originalValue.GetValueOrDefault() != value.GetValueOrDefault();
            }
        }
        public override bool HasValue
        {
            get
            {
                return (Value != null);
            }
        }
        /// <summary>
        /// Taken from the argument of ValidationDateTimeMax; without that validation
        /// DateTime.MinValue comes back, which callers must read as not set.
        /// </summary>
        public DateTime MaxValue
        {
            get
            {
                if (!ContainsThisValidation("ValidationDateTimeMax"))
                {
                    return DateTime.MinValue;
                }

                validation.ValidationDateTimeMax vdtmax = (validation.ValidationDateTimeMax)Validation("ValidationDateTimeMax");
                return vdtmax.Argument;
            }
        }
        /// <summary>
        /// Same lookup for ValidationDateTimeMin, also returning DateTime.MinValue when that
        /// validation is absent.
        /// </summary>
        public DateTime MinValue
        {
            get
            {
                if (!ContainsThisValidation("ValidationDateTimeMin"))
                {
                    return DateTime.MinValue;
                }

                validation.ValidationDateTimeMin vdtmin = (validation.ValidationDateTimeMin)Validation("ValidationDateTimeMin");
                return vdtmin.Argument;
            }
        }
        /// <summary>
        /// AddValidation compares against this. The static GetValueType lets callers learn the type
        /// without an instance, and the override needs no instance state, so it works even while
        /// subclass constructors are still adding validations.
        /// </summary>
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(DateTime);
        }

        /// <summary>
        /// Visitor callback that selects the DateTime overload of IValidatorPO.Visit.
        /// </summary>
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }

        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }

        /// <summary>
        /// An empty value is formatted as DateTime.MinValue.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return this.pGetDateTimeValue().ToString(provider);
        }

        private DateTime pGetDateTimeValue()
        {
            if (this.Value.HasValue)
            {
                return this.Value.Value;
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Reports Object rather than DateTime because the property is a wrapper; callers must use
        /// the To methods.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.Object;
        }
        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // Conversions that have no meaning for a date, here boolean, char and ToType, throw
            // InvalidCastException.
            throw new InvalidCastException();
        }
        byte IConvertible.ToByte(IFormatProvider provider)
        {
            // Narrowing casts of Ticks keep only the low-order bits unless checked arithmetic is
            // enabled, e.g. a byte conversion of 256 ticks gives 0.
            return (byte)this.pGetDateTimeValue().Ticks;
        }
        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return this.pGetDateTimeValue();
        }
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return (decimal)this.pGetDateTimeValue().Ticks;
        }
        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return (double)this.pGetDateTimeValue().Ticks;
        }
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return (short)this.pGetDateTimeValue().Ticks;
        }
        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return (int)this.pGetDateTimeValue().Ticks;
        }
        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return (long)this.pGetDateTimeValue().Ticks;
        }
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return (sbyte)this.pGetDateTimeValue().Ticks;
        }
        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return (float)this.pGetDateTimeValue().Ticks;
        }
        string IConvertible.ToString(IFormatProvider provider)
        {
            return this.ToString(provider);
        }
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            throw new InvalidCastException();
        }
        UInt16 IConvertible.ToUInt16(IFormatProvider provider)
        {
            return (UInt16)this.pGetDateTimeValue().Ticks;
        }
        UInt32 IConvertible.ToUInt32(IFormatProvider provider)
        {
            return (UInt32)this.pGetDateTimeValue().Ticks;
        }
        UInt64 IConvertible.ToUInt64(IFormatProvider provider)
        {
            return (UInt64)this.pGetDateTimeValue().Ticks;
        }

    }
    #endregion
    #region PropertyBaseDateTimeNotEmpty
    /// <summary>
    /// Every instance starts with ValidationDateTimeNotEmpty in its validation table.
    /// </summary>
    public abstract class PropertyBaseDateTimeNotEmpty : PropertyBaseDateTime
    {
        protected PropertyBaseDateTimeNotEmpty() : base()
        {
            this.AddValidation("ValidationDateTimeNotEmpty");
        }
    }
    #endregion
    #region PropertyBaseDecimal
    public abstract class PropertyBaseDecimal : PropertyBase, IValidablePO
    {
        internal decimal _MinValue;
        internal decimal _MaxValue;
        protected PropertyBaseDecimal() : base()
        {
            // A value of -1 turns rounding off in the setter; 0 or more rounds each new value to
            // that many places.
            this.DecimalPlaces = -1;
            this.RoundingMode = MidpointRounding.AwayFromZero;
        }
        /// <summary>
        /// Null gives zero, otherwise Math.Round is applied; e.g. Round(2.345m, 2) gives 2.35 with
        /// the default AwayFromZero and 2.34 with ToEven.
        /// </summary>
        public static decimal Round(decimal? value, int decimals, MidpointRounding roundingMode = MidpointRounding.AwayFromZero)
        {
            return value != null ? value.HasValue ? Math.Round(value.Value, decimals, roundingMode) : decimal.Zero : decimal.Zero;
        }
        [Browsable(true)]
        [DefaultValue(0)]
        public virtual decimal? Value
        {
            get
            {
                // The parent supplies a decimal directly, with no numeric cast, and Parent must be
                // set.
                return Parent.PeekPropertyValueDecimal(this.PropertyName);
            }
            set
            {
                // Zero is turned into null before rounding, so with two places 0.004 rounds to
                // 0.00 and is pushed as zero, not as null.
                if (Nullable)
                {
                    if (value.HasValue && value == 0M)
                    {
                        value = null;
                    }
                }
                // Rounds with DecimalPlaces and RoundingMode, e.g. two places with AwayFromZero
                // turn 1.005 into 1.01 before the value is compared with the stored one.
                if (value != null && this.DecimalPlaces > -1)
                {
                    if (value.HasValue)
                    {
                        value = Math.Round(value.Value, this.DecimalPlaces, this.RoundingMode);
                    }
                }
                if (Value == value || !IsEditable)
                {
                    return;
                }
                Parent.PushPropertyValue(this.PropertyName, value);
            }
        }
        public decimal? OriginalValue
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                return Parent.PeekOriginalPropertyValueDecimal(this.PropertyName);
            }
        }
        public override bool IsDirty
        {
            get
            {
                // Lifted comparison: two nulls are clean, and null against any number is dirty.
                // Decimal equality ignores trailing zeros, so 1.0 and 1.00 count as equal.
                return OriginalValue != Value;
            }
        }
        public override bool HasValue
        {
            get
            {
                return Value != null;
            }
        }
        public int DecimalPlaces { get; set; }
        public MidpointRounding RoundingMode { get; set; }
        /// <summary>
        /// Backed by internal fields that only code in this assembly can set; both are zero by
        /// default.
        /// </summary>
        public decimal MaxValue
        {
            get
            {
                return this._MaxValue;
            }
        }
        public decimal MinValue
        {
            get
            {
                return this._MinValue;
            }
        }
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(decimal);
        }
        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }
    }
    #endregion
    #region PropertyBaseDecimalNotEmpty
    public abstract class PropertyBaseDecimalNotEmpty : PropertyBaseDecimal
    {
        protected PropertyBaseDecimalNotEmpty() : base()
        {
            this.AddValidation("ValidationDecimalNotEmpty");
        }
    }
    #endregion
    #region PropertyBaseDouble
    public abstract class PropertyBaseDouble : PropertyBase, IValidablePO
    {
        protected PropertyBaseDouble() : base() { }
        [Browsable(true)]
        [DefaultValue(0.0)]
        public double? Value
        {
            get
            {
                // Unlike the other numeric types, this getter returns null without a parent, so it
                // can still be read after Dispose.
                if (Parent == null)
                {
                    return null;
                }
                // Every read resets NullText, so a NullText assigned earlier is lost after the
                // first read of Value.
                NullText = "";
                var numericValue = Parent.PeekPropertyValueNumeric(this.PropertyName);
                if (numericValue == null)
                {
                    return null;
                }
                return Convert.ToDouble(numericValue);
            }
            set
            {
                if (Nullable)
                {
                    // Only an exact 0.0 counts as empty; a tiny value such as 1e-20 is kept.
                    if (value.HasValue && value == 0.0)
                    {
                        value = null;
                    }
                }
                if (Value == value || !IsEditable)
                {
                    return;
                }
                Parent.PushPropertyValue(this.PropertyName, value);
            }
        }
        public double? OriginalValue
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }

                return (double?)Parent.PeekOriginalPropertyValueNumeric(this.PropertyName);
            }
        }
        public override bool IsDirty
        {
            get
            {
                // Compared through helper.Numeric.IsEqual rather than with the == used by the
                // other numeric properties.
                return !helper.Numeric.IsEqual(this.OriginalValue, this.Value);
            }
        }
        public override bool HasValue
        {
            get
            {
                return (Value != null);
            }
        }
        /// <summary>
        /// The limits come from ValidationDoubleMax and ValidationDoubleMin; without them 0 is
        /// returned, which looks the same as a real limit of 0.
        /// </summary>
        public double MaxValue
        {
            get
            {
                if (VOTable.ContainsKey("ValidationDoubleMax"))
                {
                    return ((validation.ValidationDoubleMax)VOTable["ValidationDoubleMax"]).MaxValue;
                }
                return 0;
            }
        }
        public double MinValue
        {
            get
            {
                if (VOTable.ContainsKey("ValidationDoubleMin"))
                {
                    return ((validation.ValidationDoubleMin)VOTable["ValidationDoubleMin"]).MinValue;
                }
                return 0;
            }
        }
        /// <summary>
        /// Overridable; by default it returns helper.Numeric.DoubleEpsilonDefault.
        /// </summary>
        public virtual double Epsilon
        {
            get
            {
                return helper.Numeric.DoubleEpsilonDefault;
            }
        }
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(double);
        }
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }
        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }
    }
    #endregion
    #region PropertyBaseInt
    public abstract class PropertyBaseInt : PropertyBase, IValidablePO
    {
        internal int _MinValue;
        internal int _MaxValue;
        protected PropertyBaseInt() : base() { }

        [Browsable(true)]
        [DefaultValue(0)]
        public virtual int? Value
        {
            get
            {
                // Cast of the parent's numeric value; Parent must be set.
                return (int?)Parent.PeekPropertyValueNumeric(this.PropertyName);
            }
            set
            {
                // A nullable property stores 0 as null, so 0 can only be kept as a value when
                // Nullable is false; the other numeric setters follow the same rule.
                if (Nullable)
                {
                    if (value.HasValue && value == 0)
                    {
                        value = null;
                    }
                }
                if (Value == value || !IsEditable)
                {
                    return;
                }
                Parent.PushPropertyValue(this.PropertyName, value);
            }
        }
        public int? OriginalValue
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                return (int?)Parent.PeekOriginalPropertyValueNumeric(this.PropertyName);
            }
        }
        public override bool IsDirty
        {
            get
            {
                return OriginalValue != Value;
            }
        }
        public override bool HasValue
        {
            get
            {
                return (Value != null);
            }
        }
        /// <summary>
        /// Backed by internal fields that stay zero unless code in this assembly sets them, unlike
        /// the long and double limits, which come from validations.
        /// </summary>
        public int MaxValue
        {
            get
            {
                return this._MaxValue;
            }
        }
        public int MinValue
        {
            get
            {
                return this._MinValue;
            }
        }
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(int);
        }
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }
        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }

    }
    #endregion
    #region PropertyBaseIntNotEmpty
    public abstract class PropertyBaseIntNotEmpty : PropertyBaseInt
    {
        protected PropertyBaseIntNotEmpty() : base()
        {
            this.AddValidation("ValidationIntNotEmpty");
        }
    }
    #endregion
    #region PropertyBaseLong
    public abstract class PropertyBaseLong : PropertyBase, IValidablePO
    {
        protected PropertyBaseLong() : base() { }
        [Browsable(true)]
        [DefaultValue(0L)]
        public long? Value
        {
            get
            {
                return (long?)Parent.PeekPropertyValueNumeric(this.PropertyName);
            }
            set
            {
                if (Nullable)
                {
                    if (value.HasValue && value == 0)
                    {
                        value = null;
                    }
                }
                if (Value == value || !IsEditable)
                {
                    return;
                }
                Parent.PushPropertyValue(this.PropertyName, value);
            }
        }
        public long? OriginalValue
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                return (long?)Parent.PeekOriginalPropertyValueNumeric(this.PropertyName);
            }
        }
        public override bool IsDirty
        {
            get
            {
                return OriginalValue != Value;
            }
        }
        public override bool HasValue
        {
            get
            {
                return (Value != null);
            }
        }
        /// <summary>
        /// Read from the argument of ValidationLongMax; 0 when that validation is absent, and the
        /// same holds for MinValue with ValidationLongMin.
        /// </summary>
        public long MaxValue
        {
            get
            {
                if ((VOTable.ContainsKey("ValidationLongMax")))
                {
                    return ((validation.ValidationLongMax)VOTable["ValidationLongMax"]).MaxValue;
                }
                return 0;
            }
        }
        public long MinValue
        {
            get
            {
                if ((VOTable.ContainsKey("ValidationLongMin")))
                {
                    return ((validation.ValidationLongMin)VOTable["ValidationLongMin"]).MinValue;
                }
                return 0;
            }
        }
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(long);
        }
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }
        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }
    }
    #endregion
    #region PropertyBaseString
    public abstract class PropertyBaseString : PropertyBase, IValidablePO
    {
        /// <summary>
        /// Trimming is on by default.
        /// </summary>
        private bool _AlwaysTrimInputString = true;
        protected PropertyBaseString() : base()
        {
            // Every string property starts with ValidationStringTabulator; PropertyBaseMemo
            // removes it again in its constructor.
            this.AddValidation("ValidationStringTabulator");
        }
        [Browsable(true)]
        [DefaultValue("")]
        public virtual string Value
        {
            get
            {
                return Parent.PeekPropertyValueString(this.PropertyName, this.IsMemo);
            }
            set
            {
                // Order matters: trimming first lets whitespace-only input such as "   " become ""
                // and then null when Nullable.
                if (value != null)
                {
                    if (this.AlwaysTrimInputString)
                    {
                        value = value.Trim();
                    }
                }
                if (Nullable)
                {
                    if (String.IsNullOrEmpty(value))
                    {
                        value = null;
                    }
                }
                // String == compares ordinally, so a change of case alone counts as a change and
                // is pushed.
                if (Value == value || !IsEditable)
                {
                    return;
                }
                // IsMemo is passed along with the value, as on the read side, so the parent
                // receives the memo flag for both directions.
                Parent.PushPropertyValue(this.PropertyName, value, this.IsMemo);
            }
        }
        /// <summary>
        /// Among the types here, only PropertyBaseMemo overrides this to return true.
        /// </summary>
        public virtual bool IsMemo
        {
            get
            {
                return false;
            }
        }
        public string OriginalValue
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                return Parent.PeekOriginalPropertyValueString(this.PropertyName);
            }
        }
        public override bool IsDirty
        {
            get
            {
                // Ordinal comparison; an original of "" against a current null counts as dirty.
                return OriginalValue != Value;
            }
        }
        public override bool HasValue
        {
            get
            {
                return (Value != null);
            }
        }
        public bool AlwaysTrimInputString
        {
            get { return this._AlwaysTrimInputString; }
            set { this._AlwaysTrimInputString = value; }
        }
        public override Type ValueType { get { return GetValueType(); } }
        public static Type GetValueType()
        {
            return typeof(string);
        }
        void IValidablePO.Accept(IValidatorPO ivalidator)
        {
            ivalidator.Visit(this);
        }
        public override string ToString()
        {
            return helper.String.IfNull(Value);
        }

    }
    #endregion
    #region PropertyBaseTitleCaseString
    public abstract class PropertyBaseTitleCaseString : PropertyBaseString
    {
        protected PropertyBaseTitleCaseString() : base() { }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // TextInfo.ToTitleCase uses the current culture and leaves words written
                    // entirely in capitals unchanged, e.g. "hello WORLD" becomes "Hello WORLD";
                    // the base setter then trims and stores the result.
                    value = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value);
                }
                base.Value = value;
            }
        }
    }
    #endregion
    #region PropertyBaseCamelCaseString
    public abstract class PropertyBaseCamelCaseString : PropertyBaseString
    {
        protected PropertyBaseCamelCaseString() : base() { }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Only the first character is uppercased, using the current culture, and the rest
                // is kept as typed, e.g. "new york" becomes "New york".
                if (!String.IsNullOrEmpty(value))
                {
                    if (value.Length == 1)
                    {
                        value = value.ToUpper();
                    }
                    else
                    {
                        value = value.Substring(0, 1).ToUpper() + value.Substring(1, value.Length - 1);
                    }
                }
                base.Value = value;
            }
        }
    }
    #endregion
    #region PropertyBaseMemo
    /// <summary>
    /// Memo property with the same string handling, but without the tabulator validation and with
    /// IsMemo true, so Peek and Push receive the memo flag. Its constructor is protected, so
    /// instances come only from subclasses.
    /// </summary>
    public class PropertyBaseMemo : PropertyBaseString
    {
        protected PropertyBaseMemo() : base()
        {
            this.RemoveValidation("ValidationStringTabulator");
        }
        public override bool IsMemo
        {
            get
            {
                return true;
            }
        }
    }
    #endregion

}
