using System;
using System.Collections;
using System.Collections.Generic;

namespace drametro.helper
{
    /// <summary>
    /// Static helpers for swapping, clamping, comparing collections, tolerant floating point
    /// comparison, lenient number conversion and formatting with the de-AT culture.
    /// </summary>
    public static class Numeric
    {
        public static void Switch<T>(ref T a, ref T b)
        {
            T tempValue = a;
            a = b;
            b = tempValue;
        }

        /// <summary>
        /// Clamps value into the closed range spanned by the two bounds, which may come in either
        /// order. Example: value 12 with bounds 10 and 5 becomes 10, value 3 becomes 5.
        /// </summary>
        public static void Capture<T>(ref T value, T bound1, T bound2)
          where T : IComparable, IComparable<T>
        {
            // The bounds are local copies, so swapping them here leaves the caller's arguments
            // untouched while letting the checks below assume bound1 <= bound2.
            if (bound2.CompareTo(bound1) < 0)
            {
                Switch(ref bound1, ref bound2);
            }
            if (value.CompareTo(bound1) < 0)
            {
                value = bound1;
            }
            else if (value.CompareTo(bound2) > 0)
            {
                value = bound2;
            }
        }

        /// <summary>
        /// Raises value to min when it is below; a value equal to min stays unchanged.
        /// </summary>
        public static void Floor<T>(ref T value, T min)
          where T : IComparable, IComparable<T>
        {
            if (value.CompareTo(min) < 0) value = min;
        }

        /// <summary>
        /// Lowers value to max when it is above; a value equal to max stays unchanged.
        /// </summary>
        public static void Ceiling<T>(ref T value, T max)
          where T : IComparable, IComparable<T>
        {
            if (value.CompareTo(max) > 0) value = max;
        }

        /// <summary>
        /// [between, but both limits are included]
        /// ! reversed bounds are also allowed
        /// </summary>
        public static bool InBetween<T>(this T value, T bound1, T bound2)
          where T : IComparable, IComparable<T>
        {
            // After this swap bound1 is the lower limit, so the test below holds both limits
            // inclusively whatever order the caller passed them in.
            if (bound2.CompareTo(bound1) < 0) Switch(ref bound1, ref bound2);
            return (Comparer<T>.Default.Compare(bound1, value) <= 0
                 && Comparer<T>.Default.Compare(bound2, value) >= 0);
        }

        /// <summary>
        /// create a list with the elements of the source list, which are also contained in the second list
        /// </summary>
        public static List<T> Intersect<T>(T list1, T list2)
          where T : IList<T>
        {
            List<T> result = new List<T>();

            // Keeps the order of list1 and keeps its duplicates: list1 {a, a, b} against list2 {a}
            // yields {a, a}.
            for (int i = 0; i < list1.Count; i++)
            {
                if (list2.Contains(list1[i])) result.Add(list1[i]);
            }

            return result;
        }

        /// <summary>
        /// create a list with the elements of the source array, which are also contained in the second array
        /// </summary>
        public static List<T> Intersect<T>(T[] array1, T[] array2)
          where T : IComparable<T>
        {
            List<T> result = new List<T>();

            // Nested scan, so cost grows with the product of both lengths. Order and duplicates of
            // array1 are kept, and a null element in array2 throws on CompareTo.
            for (int i = 0; i < array1.Length; i++)
            {
                for (int j = 0; j < array2.Length; j++)
                {
                    if (array2[j].CompareTo(array1[i]) == 0)
                    {
                        result.Add(array1[i]);
                        // One match is enough to take array1[i], so the rest of array2 need not be
                        // scanned.
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// unordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool UnorderedEqual<T>(ICollection<T> colA, ICollection<T> colB)
        {
            // Two null collections count as equal and one null against a non-null counts as
            // unequal.
            if (colA == null && colB == null) return true;

            if (colA == null || colB == null) return false;

            // Different counts can never hold the same elements, so this skips building the count
            // table.
            if (colA.Count != colB.Count) return false;

            // Counts each distinct element of colA, so duplicates must occur equally often on both
            // sides: {1, 1, 2} equals {2, 1, 1} but not {1, 2, 2}. A null element throws because
            // dictionary keys may not be null.
            Dictionary<T, int> compare = new Dictionary<T, int>();

            foreach (T item in colA)
            {
                int val;

                if (compare.TryGetValue(item, out val)) compare[item] = val + 1;

                else compare.Add(item, 1);
            }

            foreach (T item in colB)
            {
                int val;

                if (compare.TryGetValue(item, out val))
                {
                    // colB holds this element more often than colA did.
                    if (val == 0) return false;
                    compare[item] = val - 1;
                }
                else return false;
            }

            // With equal counts and no early exit every tally should already be zero; this loop
            // confirms that before returning true.
            foreach (int val in compare.Values)
            {
                if (val != 0) return false;
            }

            return true;
        }

        /// <summary>
        /// unordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool UnorderedEqual(ICollection colA, ICollection colB)
        {
            // Same multiset comparison as the generic overload, using object keys. Equals and
            // GetHashCode of the elements therefore decide equality, so boxed values of different
            // types, such as 1 and 1L, do not match.
            if (colA == null && colB == null) return true;

            if (colA == null || colB == null) return false;

            if (colA.Count != colB.Count) return false;

            Dictionary<object, int> compare = new Dictionary<object, int>();

            foreach (object item in colA)
            {
                int val;

                if (compare.TryGetValue(item, out val)) compare[item] = val + 1;

                else compare.Add(item, 1);
            }

            foreach (object item in colB)
            {
                int val;

                if (compare.TryGetValue(item, out val))
                {
                    if (val == 0) return false;
                    compare[item] = val - 1;
                }
                else return false;
            }

            foreach (int val in compare.Values)
            {
                if (val != 0) return false;
            }

            return true;
        }

        /// <summary>
        /// ordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool Equality<T>(T list1, T list2)
          where T : IList<T>
        {
            // The single & evaluates both sides, which has the same result as && here because both
            // are plain null tests.
            if (list1 == null & list2 == null) return true;

            if (list1 == null || list2 == null || list1.Count != list2.Count) return false;

            for (int i = 0; i < list1.Count; i++)
            {
                // Equal counts are checked above, so indexing list2 with i stays in range. A null
                // element in list2 throws.
                if (!list2[i].Equals(list1[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// ordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool Equality(IList list1, IList list2)
        {
            if (list1 == null & list2 == null) return true;

            if (list1 == null || list2 == null || list1.Count != list2.Count) return false;

            for (int i = 0; i < list1.Count; i++)
            {
                if (!list2[i].Equals(list1[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// ordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool Equality<T>(T[] array1, T[] array2)
          where T : IComparable<T>
        {
            // Arrays are compared position by position with CompareTo, so order matters: {1, 2}
            // differs from {2, 1}.
            if (array1 == null & array2 == null) return true;

            if (array1 == null || array2 == null || array1.Length != array2.Length) return false;

            for (int i = 0; i < array1.Length; i++)
            {
                if (array2[i].CompareTo(array1[i]) != 0) return false;
            }

            return true;
        }

        /// <summary>
        /// ordered comparison of the elements of two collections a and b
        /// </summary>
        public static bool Equality(IComparable[] array1, IComparable[] array2)
        {
            if (array1 == null & array2 == null) return true;

            if (array1 == null || array2 == null || array1.Length != array2.Length) return false;

            for (int i = 0; i < array1.Length; i++)
            {
                // CompareTo across unlike types, such as an int against a string, throws rather
                // than returning unequal.
                if (array2[i].CompareTo(array1[i]) != 0) return false;
            }

            return true;
        }

        /// <summary>
        /// Default tolerance for double comparisons. Two values count as equal when they differ by
        /// at most 0.000001.
        /// </summary>
        public static double DoubleEpsilonDefault
        {
            get { return 1e-6; }
        }

        /// <summary>
        /// A null on either side is never equal, not even null against null. The greater, less and
        /// not-equal helpers below build on this rule.
        /// </summary>
        public static bool IsEqual(double? value1, double? value2, double epsilon)
        {
            if (!value1.HasValue || !value2.HasValue) return false;

            // The test is inclusive: 1.0 and 1.000001 differ by exactly the tolerance and count as
            // equal.
            return (Math.Abs(value1.Value - value2.Value) <= epsilon);
        }

        public static bool IsEqual(double? value1, double? value2)
        {
            return IsEqual(value1, value2, DoubleEpsilonDefault);
        }

        public static bool IsEqual(this double value1, double? value2)
        {
            return IsEqual(value1, value2, DoubleEpsilonDefault);
        }

        public static bool IsGreaterOrEqual(double? value1, double? value2, double epsilon)
        {
            // Equal within epsilon, or strictly greater. Example with epsilon 0.001: 5.0 against
            // 5.0005 counts as greater or equal even though it is smaller.
            return (IsEqual(value1, value2, epsilon) || (value1 > value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsGreaterOrEqual(double? value1, double? value2)
        {
            return (IsEqual(value1, value2, DoubleEpsilonDefault) || (value1 > value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsGreaterOrEqual(this double value1, double? value2)
        {
            // value1 is a plain double here, so only value2 needs the null check. The lifted >
            // operator already yields false for a null value2.
            return (IsEqual(value1, value2, DoubleEpsilonDefault) || (value1 > value2 && value2.HasValue));
        }

        public static bool IsLessOrEqual(double? value1, double? value2, double epsilon)
        {
            return (IsEqual(value1, value2, epsilon) || (value1 < value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsLessOrEqual(double? value1, double? value2)
        {
            return (IsEqual(value1, value2, DoubleEpsilonDefault) || (value1 < value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsLessOrEqual(this double value1, double? value2)
        {
            return (IsEqual(value1, value2, DoubleEpsilonDefault) || (value1 < value2 && value2.HasValue));
        }

        /// <summary>
        /// Negates IsGreaterOrEqual, so the result means less by more than epsilon. A null on either
        /// side also returns true because IsGreaterOrEqual is false then.
        /// </summary>
        public static bool IsLess(double? value1, double? value2, double epsilon)
        {
            return !IsGreaterOrEqual(value1, value2, epsilon);
        }

        public static bool IsLess(double? value1, double? value2)
        {
            return !IsGreaterOrEqual(value1, value2);
        }

        public static bool IsLess(this double value1, double? value2)
        {
            return !IsGreaterOrEqual(value1, value2);
        }

        /// <summary>
        /// Negates IsLessOrEqual, so the result means greater by more than epsilon. A null on
        /// either side returns true.
        /// </summary>
        public static bool IsGreater(double? value1, double? value2, double epsilon)
        {
            return !IsLessOrEqual(value1, value2, epsilon);
        }

        /// <summary>
        /// The doubles are lifted to double? for the two-argument nullable overload, so the default
        /// tolerance applies.
        /// </summary>
        public static bool IsGreater(double value1, double value2)
        {
            return !IsLessOrEqual(value1, value2);
        }

        public static bool IsGreater(this double value1, double? value2)
        {
            return !IsLessOrEqual(value1, value2);
        }
        ////////////////////////////////////////////////////////////

        public static float FloatEpsilonDefault
        {
            // Default tolerance for float comparisons, 0.001, much coarser than the double default
            // because floats keep about seven significant digits.
            get { return 1e-3f; }
        }

        public static bool IsEqual(float? value1, float? value2, float epsilon)
        {
            if (!value1.HasValue || !value2.HasValue) return false;

            // Inclusive like the double version. 2.0f and 2.0005f count as equal.
            return (Math.Abs(value1.Value - value2.Value) <= epsilon);
        }

        public static bool IsEqual(float? value1, float? value2)
        {
            return IsEqual(value1, value2, FloatEpsilonDefault);
        }

        public static bool IsEqual(this float value1, float? value2)
        {
            return IsEqual(value1, value2, FloatEpsilonDefault);
        }

        public static bool IsGreaterOrEqual(float? value1, float? value2, float epsilon)
        {
            return (IsEqual(value1, value2, epsilon) || (value1 > value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsGreaterOrEqual(float? value1, float? value2)
        {
            return (IsEqual(value1, value2, FloatEpsilonDefault) || (value1 > value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsGreaterOrEqual(this float value1, float? value2)
        {
            return (IsEqual(value1, value2, FloatEpsilonDefault) || (value1 > value2 && value2.HasValue));
        }

        public static bool IsLessOrEqual(float? value1, float? value2, float epsilon)
        {
            return (IsEqual(value1, value2, epsilon) || (value1 < value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsLessOrEqual(float? value1, float? value2)
        {
            return (IsEqual(value1, value2, FloatEpsilonDefault) || (value1 < value2 && value1.HasValue && value2.HasValue));
        }

        public static bool IsLessOrEqual(this float value1, float? value2)
        {
            return (IsEqual(value1, value2, FloatEpsilonDefault) || (value1 < value2 && value2.HasValue));
        }

        /// <summary>
        /// As with the double overloads, the result is the negation of IsGreaterOrEqual, so nulls
        /// also give true.
        /// </summary>
        public static bool IsLess(float? value1, float? value2, float epsilon)
        {
            return !IsGreaterOrEqual(value1, value2, epsilon);
        }

        public static bool IsLess(float? value1, float? value2)
        {
            return !IsGreaterOrEqual(value1, value2);
        }

        public static bool IsLess(this float value1, float? value2)
        {
            return !IsGreaterOrEqual(value1, value2);
        }

        public static bool IsGreater(float? value1, float? value2)
        {
            return !IsLessOrEqual(value1, value2);
        }

        public static bool IsGreater(float? value1, float? value2, float epsilon)
        {
            return !IsLessOrEqual(value1, value2, epsilon);
        }

        /// <summary>
        /// An extension that needs an explicit epsilon, unlike the double extension overload, which
        /// uses the default.
        /// </summary>
        public static bool IsGreater(this float value1, float? value2, float epsilon)
        {
            return !IsLessOrEqual(value1, value2, epsilon);
        }

        /// <summary>returns true if `int` value is even</summary>
        /// <remarks>This is a fast method to check for parity transforming the even number into binary code, ending always with 0
        /// Exp: 12 -> binary code 1100 ... // 14 -> 1110
        /// then doing an AND operation with 1 will return a FALSE (0) if the value is PAIR // if ODD return TRUE (1) </remarks>
        public static bool IsEven(this int value) => (value & 1) == 0;

        /// <summary>returns true if `int` value is odd</summary>
        /// <remarks>This is a fast method to check for parity transforming the odd number into binary code, ending always with 1
        /// Exp: 19 -> binary code 10011 ... // 13 -> 1101
        /// then doing an AND operation with 1 will return a TRUE (1) if the value is ODD, FALSE (0) if is PAIR</remarks>
        public static bool IsOdd(this int value) => (value & 1) == 1;

        /// <summary>returns true if `long` value is even</summary>
        /// <remarks>This is a fast method to check for parity transforming the even number into binary code, ending always with 0
        /// Exp: 12 -> binary code 1100 ... // 14 -> 1110
        /// then doing an AND operation with 1 will return a FALSE (0) if the value is PAIR // if ODD return TRUE (1) </remarks>
        public static bool IsEven(this long value) => (value & 1) == 0;

        /// <summary>returns true if `long` value is odd</summary>
        /// <remarks>This is a fast method to check for parity transforming the odd number into binary code, ending always with 1
        /// Exp: 19 -> binary code 10011 ... // 13 -> 1101
        /// then doing an AND operation with 1 will return a TRUE (1) if the value is ODD, FALSE (0) if is PAIR</remarks>
        public static bool IsOdd(this long value) => (value & 1) == 1;

        /// <summary>Returns a valid checking for an input being integer number, going from
        /// 8 bits to 64 bits integers</summary>
        public static bool IsInteger(object number)
        {
            // A pure type test: boxed integral types match, while strings such as "5" and integral
            // values stored in floating types do not. A null argument matches nothing.
            return number is Int32 || number is Int16
              || number is Int64 || number is UInt32
              || number is UInt16 || number is UInt64
              || number is Byte || number is SByte;
        }

        /// <summary>Returns a valid checking for an input being decimal number, going from
        /// 32 bits to 128 bits decimals </summary>
        public static bool IsDecimal(object number)
        {
            // Floating point and decimal types only. Integral types return false here even though
            // they are numbers.
            return number is Single || number is Double || number is Decimal;
        }

        /// <summary>Returns a valid checking for an input being number</summary>
        public static bool IsNumber(object number)
        {
            return IsInteger(number) || IsDecimal(number);
        }

        /// <summary>Returns a valid checking for an input being convertible to number</summary>
        /// <param name="number">the number to be evaluated</param>
        public static bool CanConvertToInteger(object number)
        {
            // The converter is chosen from the runtime value, so the answer depends on the
            // instance's type. UInt32 is not in the list below, unlike IsInteger.
            System.ComponentModel.TypeConverter converter =
              System.ComponentModel.TypeDescriptor.GetConverter(number);

            return converter.CanConvertTo(typeof(Int32)) || converter.CanConvertTo(typeof(Int16))
              || converter.CanConvertTo(typeof(Int64)) || converter.CanConvertTo(typeof(UInt16))
              || converter.CanConvertTo(typeof(UInt64)) || converter.CanConvertTo(typeof(Byte))
              || converter.CanConvertTo(typeof(SByte));
        }

        /// <summary>Returns a valid checking for an input being convertible to decimal number</summary>
        /// <param name="number">the number to be evaluated</param>
        public static bool CanConvertToDecimal(object number)
        {
            System.ComponentModel.TypeConverter converter =
              System.ComponentModel.TypeDescriptor.GetConverter(number);

            return converter.CanConvertTo(typeof(Single)) || converter.CanConvertTo(typeof(Double))
              || converter.CanConvertTo(typeof(Decimal));
        }

        /// <summary>Returns a valid checking for an input being convertible to number</summary>
        /// <param name="number">the number to be evaluated</param>
        public static bool CanConvertToNumber(object number)
        {
            return CanConvertToInteger(number) || CanConvertToDecimal(number);
        }

        /// <summary>
        /// Returns the number value safely converted to Int64.
        /// Returns long.MaxValue when the number is greater then Int64 and long.MinValue whwn the number is less then Int64.
        /// </summary>
        public static long SafeConvertToInt64(object arg)
        {
            // Every object goes through a culture-dependent text parse, so text that fails to
            // parse and null both become 0.
            double val = SafeConvertToDouble(arg);

            // A double cannot hold long.MaxValue exactly; it rounds up to 2^63. Using >= therefore
            // catches values that would overflow Convert.ToInt64.
            if (val >= Int64.MaxValue) return Int64.MaxValue;

            if (val < Int64.MinValue) return Int64.MinValue;

            // Convert.ToInt64 rounds a midpoint to the even neighbour: 2.5 gives 2 and 3.5 gives
            // 4.
            return Convert.ToInt64(val);
        }

        /// <summary>
        /// Returns the double value for T.
        /// If T is not a numeric type this function will return 0.0
        /// </summary>
        public static double SafeConvertToDouble(object arg)
        {
            double d;

            // The result of TryParse is ignored because a failed parse leaves d at 0, which is the
            // documented fallback. The current culture decides the decimal and group separators,
            // so "1,5" parses as 1.5 under de-AT but as 15 under en-US.
            double.TryParse(String.IfNull(arg), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.CurrentInfo, out d);

            return d;
        }

        /// <summary>
        /// Returns the number value for T.
        /// Returns 0 if T is not an Int32.
        /// Returns int.MaxValue when the number is greater then Int32 and int.MinValue whwn the number is less then Int32.
        /// </summary>
        public static int SafeConvertToInt32(object arg)
        {
            // Values above the int range saturate instead of throwing, so 3e9 gives int.MaxValue.
            // Midpoints are rounded to even, so 2.5 gives 2.
            double val = SafeConvertToDouble(arg);

            if (val > Int32.MaxValue) return Int32.MaxValue;

            if (val < Int32.MinValue) return Int32.MinValue;

            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Safely convert Int64 (long) to Int32 (int).
        /// Returns int.MaxValue when the long value is greater then int.MaxValue, whwn the long value is less then int.MinValue.
        /// </summary>
        public static int SafeConvertToInt32(long value)
        {
            if (value > Int32.MaxValue) return Int32.MaxValue;

            if (value < Int32.MinValue) return Int32.MinValue;

            return (int)value;
        }

        /// <summary>
        /// Safely convert Decimal to Int32 (int).
        /// Returns int.MaxValue when the decimal value is greater then int.MaxValue, whwn the decimal value is less then int.MinValue.
        /// </summary>
        public static int SafeConvertToInt32(decimal value)
        {
            if (value > Int32.MaxValue) return Int32.MaxValue;

            if (value < Int32.MinValue) return Int32.MinValue;

            // Within range, the cast drops the fraction toward zero: 2.9m gives 2 and -2.9m gives
            // -2. The object overload rounds instead.
            return (int)value;
        }

        /// <summary>
        /// Returns the number value for T.
        /// Returns 0 if T is not an Decimal.
        /// </summary>
        public static decimal SafeConvertToDecimal(object arg)
        {
            decimal d;

            // Parses through text with the current culture like SafeConvertToDouble, which avoids
            // the precision loss of going through double. A failed parse returns 0.
            decimal.TryParse(String.IfNull(arg), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.CurrentInfo, out d);

            return d;
        }

        public static bool ConvertToBool<T>(T value)
          where T : IComparable
        {
            // The value is parsed as text, so "0.4" rounds to 0 and gives false. Text that cannot
            // be parsed also gives false, while values above the int range saturate and give true.
            return SafeConvertToInt32(value) != 0 ? true : false;
        }

        public static bool ConvertToBool(object value)
        {
            return SafeConvertToInt32(value) != 0 ? true : false;
        }

        public static int ConvertToInt32(bool value)
        {
            return value ? 1 : 0;
        }



        /// <summary>
        /// Formats the decimal in Austria standard style with the specified number of decimals
        /// and rounds the value in a naive way (midpoint away from zero).
        /// </summary>
        /// <remarks>
        /// Normal rounding rule: midpoint to even (e.g. 5.365 -> 5.36, 5.375 -> 5.38, 5.385 -> 5.38, 5.395 -> 5.40).
        /// Naive rounding rule: midpoint away from zero (e.g. 5.365 -> 5.37, 5.375 -> 5.38, 5.385 -> 5.39, 5.395 -> 5.40).
        /// This method implements the naive rounding rule, but does not affect floating point numbers due to the base-10 approach.
        /// </remarks>
        public static string FormatDecimalAT(decimal value)
        {
            return FormatDecimalAT(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Formats the decimal in Austria standard style with the specified number of decimals
        /// and rounds the value in a naive way (midpoint away from zero).
        /// </summary>
        /// <remarks>
        /// Normal rounding rule: midpoint to even (e.g. 5.365 -> 5.36, 5.375 -> 5.38, 5.385 -> 5.38, 5.395 -> 5.40).
        /// Naive rounding rule: midpoint away from zero (e.g. 5.365 -> 5.37, 5.375 -> 5.38, 5.385 -> 5.39, 5.395 -> 5.40).
        /// This method implements the naive rounding rule, but does not affect floating point numbers due to the base-10 approach.
        /// </remarks>
        public static string FormatDecimalAT(this decimal value, int decimals = 2,
                                             MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            // Rounds first so the output is decided by the chosen midpoint mode. Example: 5.365
            // becomes 5.37 with AwayFromZero.
            value = decimal.Round(value, decimals, mode);

            // The pattern has a fixed count of zeros and no group separator. With the de-AT
            // culture a decimal comma is used: 1234.5 with two decimals gives "1234,50". When
            // decimals is 0 the pattern is "0.", which gives an integer only.
            return value.ToString("0." + new string('0', decimals), new System.Globalization.CultureInfo("de-AT"));
        }
    }
}
