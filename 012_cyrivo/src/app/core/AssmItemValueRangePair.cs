/*
 * One value/label pair of an assessment item's scale, typed by TValue; the parser uses int or
 * decimal. Setting Value or Beschriftung raises Changed only on a real change, and AssessmentItem
 * uses that event to rewrite its stored scale text. IConvertible is implemented mostly by parsing
 * the value's text, so a failed conversion yields zero instead of throwing; char and DateTime
 * conversions throw.
 */
using System;
using cyrivo.helper;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
    public class AssmItemValueRangePair<TValue> : IAssmItemValueRangePair, IConvertible where TValue : IComparable, IConvertible
    {
        private TValue _Value;
        private string _Beschriftung;


        public AssmItemValueRangePair(TValue value, string beschriftung)
        {
            _Value = value;
            // Labels are trimmed here; the Beschriftung setter does not trim, but it strips '|'.
            _Beschriftung = beschriftung.Trim();
        }


        public event EventHandler Changed;


        public IComparable Value
        {
            get { return _Value; }
            set
            {
                // Null or blank input becomes 0 and is then converted to TValue's type code; for
                // example, "7" for an int pair becomes 7.
                if (String.IfNull(value).Trim() == "") value = 0;
                var typed = (TValue)Convert.ChangeType(value, GetTypeCode());

                // Equal values are ignored, so Changed fires only on a real change, and each
                // change rewrites the owner's stored text.
                if (typed.CompareTo(_Value) == 0) return;
                _Value = typed;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Beschriftung
        {
            get { return _Beschriftung; }
            set
            {
                // '|' separates the fields in PunkteWerte, so it is removed from labels; a null
                // label stays null.
                value = value?.Replace("|", "");
                if (_Beschriftung == value) return;
                _Beschriftung = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public string DisplayText
        {
            // Example: value 5 and label "leicht" give "  5  leicht".
            get { return $"{String.IfNull(Value).PadLeft(3, ' ')}  {_Beschriftung}"; }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IAssmItemValueRangePair);
        }

        public bool Equals(IAssmItemValueRangePair obj)
        {
            if (obj == null) return false;
            // Pairs are equal only when they have the same runtime type (int versus decimal),
            // equal values and identical labels.
            if (!GetType().Equals(obj.GetType())) return false;
            if (Value.CompareTo(obj.Value) != 0) return false;
            return Beschriftung == obj.Beschriftung;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return DisplayText;
        }

        #region IConvertible
        public TypeCode GetTypeCode()
        {
            // Taken from default(TValue); the Value setter uses it as its conversion target.
            TValue a = default(TValue);
            return a.GetTypeCode();
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return Numeric.ConvertToBool(_Value);
        }

        public byte ToByte(IFormatProvider provider)
        {
            byte a;
            // The numeric conversions parse the value's text. When parsing fails, TryParse leaves
            // 0, which is returned. For example, a decimal value whose text holds a fraction gives
            // 0 from ToInt32.
            byte.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public char ToChar(IFormatProvider provider)
        {
            // Char and DateTime conversions are not supported and always throw.
            throw new InvalidCastException();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            decimal a;
            decimal.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public double ToDouble(IFormatProvider provider)
        {
            double a;
            double.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public short ToInt16(IFormatProvider provider)
        {
            short a;
            short.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public int ToInt32(IFormatProvider provider)
        {
            int a;
            int.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public long ToInt64(IFormatProvider provider)
        {
            long a;
            long.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            sbyte a;
            sbyte.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public float ToSingle(IFormatProvider provider)
        {
            float a;
            float.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public string ToString(IFormatProvider provider)
        {
            return String.IfNull(Value);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Unlike the parsing members, this delegates to Convert.ChangeType and can throw.
            return Convert.ChangeType(Value, conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            ushort a;
            ushort.TryParse(String.IfNull(Value), out a);
            return a;        
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            uint a;
            uint.TryParse(String.IfNull(Value), out a);
            return a;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            ulong a;
            ulong.TryParse(String.IfNull(Value), out a);
            return a;
        }
        #endregion
    }
}
