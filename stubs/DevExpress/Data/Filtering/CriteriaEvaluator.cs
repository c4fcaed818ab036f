// Part of the stand-in for DevExpress XPO and criteria (not served by any registry): comparing and formatting values.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    internal static class CriteriaEvaluator
    {
        /// <summary>Persistent objects compare by key, enums by number, DBNull is null.</summary>
        internal static object Normalize(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is DevExpress.Xpo.XPBaseObject obj) return obj.KeyValue;
            if (value is Enum) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is char c) return c.ToString();
            return value;
        }

        internal static bool IsTrue(object value)
        {
            value = Normalize(value);
            if (value == null) return false;
            if (value is bool b) return b;
            return IsNumber(value) && Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ulong || v is ushort
                || v is double || v is float || v is decimal;
        }

        internal static bool AreEqual(object left, object right, bool caseSensitive)
        {
            left = Normalize(left);
            right = Normalize(right);
            if (left == null || right == null) return left == null && right == null;
            return Compare(left, right, caseSensitive) == 0;
        }

        /// <summary>Order of two values; null when one is null or they cannot be compared.</summary>
        internal static int? Compare(object left, object right, bool caseSensitive)
        {
            left = Normalize(left);
            right = Normalize(right);
            if (left == null || right == null) return null;
            if (left is bool && IsNumber(right)) left = (bool)left ? 1 : 0;
            if (right is bool && IsNumber(left)) right = (bool)right ? 1 : 0;
            if (IsNumber(left) && IsNumber(right))
            {
                if (left is double || left is float || right is double || right is float)
                    return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
                return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
            }
            if (left is string && !(right is string)) left = ConvertTo((string)left, right.GetType());
            if (right is string && !(left is string)) right = ConvertTo((string)right, left.GetType());
            if (left is string ls && right is string rs)
                return string.Compare(ls, rs, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            if (left != null && right != null && left.GetType() == right.GetType() && left is IComparable comparable)
                return comparable.CompareTo(right);
            return Equals(left, right) ? 0 : (int?)null;
        }

        static object ConvertTo(string text, Type type)
        {
            try
            {
                if (type == typeof(Guid)) return new Guid(text);
                if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(bool)) return bool.Parse(text);
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { return text; }
        }

        /// <summary>SQL LIKE: % any text, _ one character, case-insensitive as in the databases the callers use.</summary>
        internal static bool Like(object value, object pattern)
        {
            if (Normalize(value) == null || pattern == null) return false;
            string regex = "^" + Regex.Escape(Convert.ToString(pattern, CultureInfo.InvariantCulture)).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture), regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>A value as criteria text, readable again by the parser.</summary>
        internal static string FormatValue(object value)
        {
            value = Normalize(value);
            CultureInfo ic = CultureInfo.InvariantCulture;
            switch (value)
            {
                case null: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "True" : "False";
                case DateTime d: return "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", ic) + "#";
                case Guid g: return "{" + g + "}";
                case long l: return l.ToString(ic) + "L";
                case decimal m: return m.ToString(ic) + "m";
                case double db: return db.ToString("R", ic) + (db % 1 == 0 ? ".0" : "");
                case float f: return f.ToString("R", ic) + "f";
                case IFormattable n: return n.ToString(null, ic);
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }

        /// <summary>The value of a property path on an object: persistent members through their
        /// class info, records by column name, anything else (also the other public properties of a
        /// persistent object, as a grid shows them) through its property descriptors.</summary>
        internal static object GetPathValue(object target, string path)
        {
            foreach (string part in path.Split('.'))
            {
                if (target == null) return null;
                // In this stub both "This" and "^" stay on the current object. In DevExpress
                // criteria, "^" steps out to the enclosing object of a collection condition.
                if (part == "This" || part == "^") continue;
                if (target is DevExpress.Xpo.XPBaseObject obj && (obj.ClassInfo.FindMember(part) ?? obj.ClassInfo.FindMemberByColumn(part)) is DevExpress.Xpo.Metadata.XPMemberInfo member)
                    target = member.GetValue(obj);
                else if (target is DevExpress.Xpo.DataViewRecord record)
                    target = record[part];
                else
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(target).Find(part, true);
                    if (pd == null) throw new InvalidOperationException("Property '" + part + "' not found on " + target.GetType().FullName + ".");
                    target = pd.GetValue(target);
                }
            }
            return target;
        }
    }
}

