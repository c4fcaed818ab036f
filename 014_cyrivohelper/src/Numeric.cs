/*
 * Generic helpers for comparing, clamping and searching values through IComparable, and for
 * comparing collections with or without regard to order. Further helpers compare double and float
 * within a tolerance, test parity, recognize and leniently convert boxed numbers, and format
 * decimals for Austria. The methods keep no state. The tolerance comparisons build on each other:
 * IsEqual is the base, IsGreaterOrEqual and IsLessOrEqual fall back to it, and IsLess and
 * IsGreater are their negations. The conversions that take an object parse text and clamp to the
 * target range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace cyrivo.helper
{

    public static class Numeric
    {
        #region Switch, Capture, Min, Max, Among, IsBetween
        #region Switch

        /// <summary>
        /// Swaps the two variables through a temporary; Capture and IsBetween use it to put
        /// reversed bounds in order.
        /// </summary>
        public static void Switch<T>(ref T a, ref T b)
        {
            T h = a;
            a = b;
            b = h;
        }

        #endregion
        #region Capture

        /// <summary>
        /// Clamps value into the inclusive range spanned by the bounds, given in either order. The
        /// bounds are swapped locally when bound2 is smaller, so with bounds 10 and 1 a value of 15
        /// becomes 10 and -3 becomes 1; a value inside is left as is.
        /// </summary>
        public static void Capture<T>(ref T value, T bound1, T bound2) where T : IComparable<T>
        {
            if (bound2.CompareTo(bound1) < 0) Switch(ref bound1, ref bound2);
            if (value.CompareTo(bound1) < 0) value = bound1;
            else
            if (value.CompareTo(bound2) > 0) value = bound2;
        }

        #endregion
        #region Min

        /// <summary>
        /// Gibt das niedrigere der zwei Argumente zurück
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bound1"></param>
        /// <param name="bound2"></param>
        public static void Min<T>(ref T min, T bound1, T bound2) where T : IComparable<T> => min = (bound1.CompareTo(bound2) < 0) ? bound1 : bound2;

        #endregion
        #region Max

        /// <summary>
        /// Gibt das höhere der zwei Argumente zurück
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bound1"></param>
        /// <param name="bound2"></param>
        public static void Max<T>(ref T max, T bound1, T bound2) where T : IComparable<T> => max = (bound1.CompareTo(bound2) > 0) ? bound1 : bound2;

        #endregion
        #region Among

        /// <summary>
        /// Überprüft ob eine Schlüsselzahl (searchfor) in einem Array vorkommt
        /// </summary>
        /// <typeparam name="T">Entität</typeparam>
        /// <param name="searchfor">Suchschlüssel</param>
        /// <param name="amongthis">Liste der Entitäten</param>
        /// <returns></returns>
        public static bool Among<T>(T searchfor, IEnumerable<T> amongthis) where T : IComparable<T>
        {
            // Matches by CompareTo, not Equals. A null key matches only a null element, and
            // CompareTo is never called on a null element. A null sequence yields false.
            if (amongthis != null)
                foreach (T t in amongthis)
                    if (t == null && searchfor == null ||
                        t != null && t.CompareTo(searchfor) == 0) return true;
            return false;
        }

        /// <summary>
        /// Wie oben, die Entitäten werden einzeln übergeben: Among(wert, 1, 3, 6, 12).
        /// </summary>
        public static bool Among<T>(T searchfor, params T[] amongthis) where T : IComparable<T> => Among(searchfor, (IEnumerable<T>)amongthis);

        #endregion
        #region IsBetween

        /// <summary>
        /// Überpüft ob der zu überpüfende Wert in zwischen zwei Grenzwerten liegt, inklusive
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="bound1"></param>
        /// <param name="bound2"></param>
        /// <returns></returns>
        public static bool IsBetween<T>(this T value, T bound1, T bound2) where T : IComparable
        {
            // Both bounds count as inside, and reversed bounds are swapped first, so IsBetween(5,
            // 10, 1) tests 1 <= 5 <= 10 and returns true. The swap compares through the
            // non-generic IComparable constraint, while the value test uses Comparer<T>.Default.
            if (bound2.CompareTo(bound1) < 0) Switch(ref bound1, ref bound2);
            return (Comparer<T>.Default.Compare(bound1, value) <= 0 && Comparer<T>.Default.Compare(bound2, value) >= 0);
        }

        #endregion
        #endregion

        #region InterSect

        /// <summary>
        /// Liefert aus einer List alle Elemente die in einer anderen Liste ebenfalls vorhanden sind
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static List<T> InterSect<T>(T list1, T list2) where T : IList<T>
        {
            // Keeps list1's order and its duplicates, testing each element with list2.Contains, so
            // membership follows the element type's Equals; each element of list1 costs a scan of
            // list2.
            List<T> result = new List<T>();

            for (int i = 0; i < list1.Count; i++)
                if (list2.Contains(list1[i])) result.Add(list1[i]);

            return result;
        }

        /// <summary>
        /// Liefert aus einer List alle Elemente die in einer anderen Liste ebenfalls vorhanden sind
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <returns></returns>
        public static List<T> InterSect<T>(T[] array1, T[] array2) where T : IComparable<T>
        {
            // Matches by CompareTo. For each element of array1 the inner loop stops at the first
            // equal element of array2, so [1, 2, 2, 3] against [2, 3] gives [2, 2, 3]; duplicates
            // in array2 add no extra copies.
            List<T> result = new List<T>();

            for (int i = 0; i < array1.Length; i++)
                for (int j = 0; j < array2.Length; j++)
                    if (array2[j].CompareTo(array1[i]) == 0)
                    {
                        result.Add(array1[i]);
                        break;
                    }
            return result;
        }

        #endregion

        #region Equality, Equality_Unordered, UnorderedEqual

        // Gleichheit
        //----------------------------------------------------------------

        /// <summary>
        /// Gleichheit von zwei Listen. Die Reihenfolge der Elemente spielt dabei keine Rolle.
        /// </summary>
        /// <param name="colA">Erste Liste</param>
        /// <param name="colB">Zweite Liste</param>
        /// <returns>Liefert true wenn die Lisen in irgendeiner Reihenfolge die gleichen Elemente beinhalten.</returns>
        public static bool UnorderedEqual<T>(ICollection<T> colA, ICollection<T> colB)
        {
            // 1. Fall: Beide Liste sind NULL
            if (colA == null && colB == null) return true;

            // 2. Fall: Eine der beiden Listen ist NULL oder größen ungleich
            if (colA == null || colB == null || colA.Count != colB.Count) return false;

            // 3. Fall: Keine der beiden Listen ist NULL, die Größe ist gleich, Dictionary enthaelt zum Vergleich der Elemente die Anzahl.
            Dictionary<T, int> dictA = new Dictionary<T, int>();
            // Counts how often each element occurs in colA, so both collections are treated as
            // multisets. Elements become dictionary keys, so they are matched by Equals and
            // GetHashCode and must not be null.
            foreach (T item in colA)
            {
                if (dictA.TryGetValue(item, out int value)) dictA[item] = value + 1;
                else dictA.Add(item, 1);
            }
            foreach (T item in colB)
            {
                // Each element of colB consumes one occurrence. A count already at zero means colB
                // holds that element more often than colA: [1, 1, 2] against [1, 2, 2] fails on
                // the second 2.
                if (dictA.TryGetValue(item, out int value)) // Enthalten
                {
                    if (value == 0) return false;
                    dictA[item] = value - 1;
                }
                else return false; // Nicht enthalten
            }
            // Any count left above zero is an occurrence in colA that colB did not match.
            foreach (int value in dictA.Values)
                if (value != 0) return false;
            return true;
        }

        /// <summary>
        /// The same multiset comparison for non-generic collections, keyed on object, so boxed
        /// values compare by their own Equals: a boxed int 1 and a boxed long 1 count as different
        /// elements.
        /// </summary>
        public static bool UnorderedEqual(ICollection colA, ICollection colB)
        {
            // 1. Fall: Beide Liste sind NULL
            if (colA == null && colB == null) return true;

            // 2. Fall: Eine der beiden Listen ist NULL oder größen ungleich
            if (colA == null || colB == null || colA.Count != colB.Count) return false;

            // 3. Fall: Keine der beiden Listen ist NULL, die Größe ist gleich, Dictionary enthaelt zum Vergleich der Elemente die Anzahl.
            Dictionary<object, int> dictA = new Dictionary<object, int>();
            foreach (object item in colA)
            {
                if (dictA.TryGetValue(item, out int value)) dictA[item] = value + 1;
                else dictA.Add(item, 1);
            }
            foreach (object item in colB)
            {
                if (dictA.TryGetValue(item, out int value)) // Enthalten
                {
                    if (value == 0) return false;
                    dictA[item] = value - 1;
                }
                else return false; // Nicht enthalten
            }
            foreach (int value in dictA.Values)
                if (value != 0) return false;
            return true;
        }

        /// <summary>
        /// Gleichheit von zwei Listen, elementweiser Vergleich an gleicher Position.
        /// Die Reihenfolge der Elemente muss dabei übereinstimmen.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static bool Equality<T>(T list1, T list2) where T : IList<T>
        {
            // Beide Listen NULL
            if (list1 == null && list2 == null) return true;
            // Eine der beiden Liste ist NULL die andere nicht
            if (list1 == null || list2 == null || list1.Count != list2.Count) return false;
            // Beide Listen sind nicht NULL und Größe gleich
            for (int i = 0; i < list1.Count; i++)
                if (!list2[i].Equals(list1[i])) return false;
            // Reached when every position held equal elements, which includes two empty lists.
            return true;
        }

        /// <summary>
        /// Order matters here: [1, 2] and [2, 1] are unequal, while UnorderedEqual accepts them.
        /// </summary>
        public static bool Equality(IList list1, IList list2)
        {
            // Beide Listen NULL
            if (list1 == null && list2 == null) return true;
            // Eine der beiden Liste ist NULL die andere nicht
            if (list1 == null || list2 == null || list1.Count != list2.Count) return false;
            // Beide Listen sind nicht NULL und Größe gleich
            for (int i = 0; i < list1.Count; i++)
                if (!list2[i].Equals(list1[i])) return false;
            return true;
        }

        /// <summary>
        /// Compares positions by CompareTo instead of Equals, so elements that their ordering calls
        /// equal count as equal.
        /// </summary>
        public static bool Equality<T>(T[] array1, T[] array2) where T : IComparable<T>
        {
            // Beide Arrays NULL
            if (array1 == null && array2 == null) return true;
            // Eine der beiden Listen ist NULL die andere nicht
            if (array1 == null || array2 == null || array1.Length != array2.Length) return false;
            // Beide Arrays sind nicht NULL und Größe gleich
            for (int i = 0; i < array1.Length; i++)
                if (array2[i].CompareTo(array1[i]) != 0) return false;
            return true;
        }

        /// <summary>
        /// Elements at the same position must be of types their CompareTo accepts, such as both
        /// int, otherwise CompareTo throws rather than reporting inequality.
        /// </summary>
        public static bool Equality(IComparable[] array1, IComparable[] array2)
        {
            // Beide Arrays NULL
            if (array1 == null && array2 == null) return true;
            // Eine der beiden Listen ist NULL die andere nicht
            if (array1 == null || array2 == null || array1.Length != array2.Length) return false;
            // Beide Arrays sind nicht NULL und Größe gleich
            for (int i = 0; i < array1.Length; i++)
                if (array2[i].CompareTo(array1[i]) != 0) return false;
            return true;
        }

        #endregion

        #region Floor, Ceiling

        /// <summary>
        /// Begrenzt value nach unter auf den Wert des mitgelieferten Floor-Wertes. 
        /// Vergleich über 'IComparable' Schnittstelle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="min"></param>
        public static void Floor<T>(ref T value, T min) where T : IComparable<T>
        {
            // One-sided clamp that raises value to min only when it is below min; together with
            // Ceiling it does what Capture does with ordered bounds.
            if (value.CompareTo(min) < 0) value = min;
        }

        /// <summary>
        /// Begrenzt value nach oben auf den Wert des mitgelieferten Ceiling-Wertes. 
        /// Vergleich über 'IComparable' Schnittstelle
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="max"></param>
        public static void Ceiling<T>(ref T value, T max) where T : IComparable<T>
        {
            // Lowers value only when it is strictly above max, so a value equal to max is
            // untouched.
            if (value.CompareTo(max) > 0) value = max;
        }

        #endregion

        #region Double

        #region double, epsilon: IsEqual

        /// <summary>
        /// Tolerance for every double overload without an epsilon; doubles differing by at most one
        /// millionth compare equal.
        /// </summary>
        public static double DoubleEpsilonDefault => 0.000001d;

        public static bool IsEqual(double? value1, double? value2, double epsilon)
        {
            // A null on either side makes the values unequal, even when both are null.
            if (value1 == null || value2 == null) return false;

            if (!value1.HasValue || !value2.HasValue) return false;
            // Inclusive test of the absolute difference: with the default tolerance 1.0000005
            // equals 1.0, since 0.0000005 is below 0.000001.
            return (Math.Abs((double)value1 - (double)value2) <= epsilon);
        }

        public static bool IsEqual(double? value1, double? value2) => IsEqual(value1, value2, DoubleEpsilonDefault);

        /// <summary>
        /// Extension form on a plain double, which is lifted to double? when passed on with the
        /// default tolerance.
        /// </summary>
        public static bool IsEqual(this double value1, double? value2) => IsEqual(value1, value2, DoubleEpsilonDefault);
        #endregion
        #region double, epsilon: IsGreaterOrEqual

        public static bool IsGreaterOrEqual(double? value1, double? value2, double epsilon)
        {
            // Values within epsilon count as greater-or-equal, and only outside the tolerance does
            // the ordinary comparison decide. With a null operand IsEqual is false and the lifted
            // > is false too, so the result is false.
            if (!IsEqual(value1, value2, epsilon)) return (value1 > value2);
            return true;
        }

        public static bool IsGreaterOrEqual(double? value1, double? value2) =>
          IsGreaterOrEqual(value1, value2, DoubleEpsilonDefault);

        public static bool IsGreaterOrEqual(this double value1, double? value2) =>
          IsGreaterOrEqual(value1, value2, DoubleEpsilonDefault);

        #endregion
        #region double, epsilon: IsLessOrEqual

        public static bool IsLessOrEqual(double? value1, double? value2, double epsilon)
        {
            // Mirror of IsGreaterOrEqual: 0.9999995 is less-or-equal to 1.0 by tolerance, 1.1 is
            // not, and a null operand gives false.
            if (!IsEqual(value1, value2, epsilon)) return (value1 < value2);
            return true;
        }

        public static bool IsLessOrEqual(double? value1, double? value2) =>
          IsLessOrEqual(value1, value2, DoubleEpsilonDefault);

        public static bool IsLessOrEqual(this double value1, double? value2) =>
          IsLessOrEqual(value1, value2, DoubleEpsilonDefault);

        #endregion
        #region double: IsLess

        /// <summary>
        /// Strictly less means below and outside the tolerance. As a negation it returns true when
        /// either operand is null.
        /// </summary>
        public static bool IsLess(double? value1, double? value2, double epsilon) =>
          !IsGreaterOrEqual(value1, value2, epsilon);

        public static bool IsLess(double? value1, double? value2) =>
          !IsGreaterOrEqual(value1, value2, DoubleEpsilonDefault);

        public static bool IsLess(this double value1, double? value2) =>
          !IsGreaterOrEqual(value1, value2, DoubleEpsilonDefault);
        #endregion
        #region double: IsGreater

        /// <summary>
        /// Negation of IsLessOrEqual, so 1.0000005 is not greater than 1.0 under the default
        /// tolerance, and a null operand yields true.
        /// </summary>
        public static bool IsGreater(double? value1, double? value2, double epsilon) =>
          !IsLessOrEqual(value1, value2, epsilon);

        /// <summary>
        /// Takes plain doubles, which are lifted to nullables when passed on.
        /// </summary>
        public static bool IsGreater(double value1, double value2) =>
          !IsLessOrEqual(value1, value2, DoubleEpsilonDefault);

        public static bool IsGreater(this double value1, double? value2) =>
          !IsLessOrEqual(value1, value2, DoubleEpsilonDefault);
        #endregion
        #endregion
        #region float

        #region float, epsilon: IsEqual

        /// <summary>
        /// Float tolerance of one thousandth, so 1.0005f and 1.0f compare equal under it.
        /// </summary>
        public static float FloatEpsilonDefault => 0.001f;

        public static bool IsEqual(float? value1, float? value2, float epsilon)
        {
            // Same rules as the double version: null on either side gives false, otherwise the
            // absolute difference must not exceed epsilon.
            if (value1 == null || value2 == null) return false;

            if (!value1.HasValue || !value2.HasValue) return false;
            return (Math.Abs((float)value1 - (float)value2) <= epsilon);
        }

        public static bool IsEqual(float? value1, float? value2) => IsEqual(value1, value2, FloatEpsilonDefault);

        public static bool IsEqual(this float value1, float? value2) => IsEqual(value1, value2, FloatEpsilonDefault);
        #endregion
        #region float, epsilon: IsGreaterOrEqual

        public static bool IsGreaterOrEqual(float? value1, float? value2, float epsilon)
        {
            // As for double, values within epsilon count as greater-or-equal, and a null operand
            // gives false.
            if (!IsEqual(value1, value2, epsilon)) return (value1 > value2);
            return true;
        }

        public static bool IsGreaterOrEqual(float? value1, float? value2) =>
          IsGreaterOrEqual(value1, value2, FloatEpsilonDefault);

        public static bool IsGreaterOrEqual(this float value1, float? value2) =>
          IsGreaterOrEqual(value1, value2, FloatEpsilonDefault);

        #endregion
        #region float, epsilon: IsLessOrEqual

        public static bool IsLessOrEqual(float? value1, float? value2, float epsilon)
        {
            // Values within epsilon count as less-or-equal; outside it the lifted < decides, which
            // is false for a null operand.
            if (!IsEqual(value1, value2, epsilon)) return (value1 < value2);
            return true;
        }

        public static bool IsLessOrEqual(float? value1, float? value2) =>
          IsLessOrEqual(value1, value2, FloatEpsilonDefault);

        public static bool IsLessOrEqual(this float value1, float? value2) =>
          IsLessOrEqual(value1, value2, FloatEpsilonDefault);

        #endregion
        #region float: IsLess

        /// <summary>
        /// Negation of IsGreaterOrEqual, so true when either operand is null.
        /// </summary>
        public static bool IsLess(float? value1, float? value2, float epsilon) =>
          !IsGreaterOrEqual(value1, value2, epsilon);

        public static bool IsLess(float? value1, float? value2) =>
          !IsGreaterOrEqual(value1, value2, FloatEpsilonDefault);

        public static bool IsLess(this float value1, float? value2) =>
          !IsGreaterOrEqual(value1, value2, FloatEpsilonDefault);
        #endregion
        #region float: IsGreater

        /// <summary>
        /// The float IsGreater overloads use the default tolerance, an explicit tolerance, and an
        /// extension form that needs an explicit epsilon.
        /// </summary>
        public static bool IsGreater(float? value1, float? value2) =>
          !IsLessOrEqual(value1, value2, FloatEpsilonDefault);

        public static bool IsGreater(float? value1, float? value2, float epsilon) =>
          !IsLessOrEqual(value1, value2, epsilon);

        public static bool IsGreater(this float value1, float? value2, float epsilon) =>
          !IsLessOrEqual(value1, value2, epsilon);
        #endregion
        #endregion

        #region int, long: IsEven, IsOdd

        /// <summary>
        /// Parity comes from the lowest bit, which in two's complement also holds for negatives: -3
        /// &amp; 1 is 1, so -3 is odd, and -4 is even.
        /// </summary>
        public static bool IsEven(this int value) => (value & 0x1) == 0;
        public static bool IsOdd(this int value) => (value & 0x1) == 1;

        public static bool IsEven(this long value) => (value & 0x1) == 0;
        public static bool IsOdd(this long value) => (value & 0x1) == 1;
        #endregion

        #region Konvertieren: Number allgemein
        #region IsInteger, IsDecimal, IsNumber

        /// <summary>
        /// Tests the runtime type of a boxed value, not its content: a boxed double 5.0 is not an
        /// integer, and a string "5", a char or null is neither integer nor decimal.
        /// </summary>
        public static bool IsInteger(object number) => number is int || number is Int16 || number is Int64 ||
                                                       number is UInt32 || number is UInt16 || number is UInt64 ||
                                                       number is byte || number is sbyte;

        /// <summary>
        /// Any float, double or decimal counts whatever its value, so 2.0 is decimal.
        /// </summary>
        public static bool IsDecimal(object number) => number is float || number is double || number is decimal;

        public static bool IsNumber(object number) => IsInteger(number) || IsDecimal(number);
        #endregion
        #region CanConvertToInteger, CanConvertToDecimal

        public static bool CanConvertToInteger(object number)
        {
            // Asks the TypeConverter for the argument's type whether it can convert to any listed
            // integer type; this reports the converter's ability, not whether this particular
            // value converts without error.
            var tc = TypeDescriptor.GetConverter(number);
            return tc.CanConvertTo(typeof(int)) || tc.CanConvertTo(typeof(Int16)) || tc.CanConvertTo(typeof(Int64)) ||
                   tc.CanConvertTo(typeof(UInt16)) || tc.CanConvertTo(typeof(UInt64)) ||
                   tc.CanConvertTo(typeof(byte)) || tc.CanConvertTo(typeof(sbyte));
        }

        public static bool CanConvertToDecimal(object number)
        {
            // The same converter query for float, double and decimal.
            var tc = TypeDescriptor.GetConverter(number);
            return tc.CanConvertTo(typeof(float)) || tc.CanConvertTo(typeof(double)) || tc.CanConvertTo(typeof(decimal));
        }

        public static bool CanConvertToNumber(object number) => CanConvertToInteger(number) || CanConvertToDecimal(number);
        #endregion
        #region SafeConvertToInt64, SafeConvertToDouble, SafeConvertToInt32, SafeConvertToDecimal

        public static Int64 SafeConvertToInt64(object arg)
        {
            // Goes through text parsing in SafeConvertToDouble, so unparsable input becomes 0, and
            // magnitudes beyond 53 bits lose precision.
            double result = SafeConvertToDouble(arg);

            // Uses >= because (double)Int64.MaxValue rounds up to 2 to the 63rd, outside long's
            // range; clamping at equality keeps Convert.ToInt64 from overflowing.
            if (result >= (double)Int64.MaxValue) return Int64.MaxValue;
            if (result < (double)Int64.MinValue) return Int64.MinValue;

            // Convert.ToInt64 rounds to the nearest integer with ties to even, so 2.5 gives 2 and
            // 3.5 gives 4.
            return Convert.ToInt64(result);
        }

        public static double SafeConvertToDouble(object arg)
        {
            double result;
            // Parses the text from String.IfNull with the current culture and NumberStyles.Number,
            // which allows sign, whitespace, thousands separators and a decimal point but no
            // exponent. On failure TryParse leaves result at 0, so 1e5 or non-numeric text yields
            // 0.
            Double.TryParse(cyrivo.helper.String.IfNull(arg), NumberStyles.Number, NumberFormatInfo.CurrentInfo, out result);
            return result;
        }

        public static int SafeConvertToInt32(object arg)
        {
            double result = SafeConvertToDouble(arg);
            // Clamps to the int range before rounding, so text for 3000000000 yields
            // Int32.MaxValue; inside the range Convert.ToInt32 rounds half to even.
            if (result > (double)Int32.MaxValue) return Int32.MaxValue;
            if (result < (double)Int32.MinValue) return Int32.MinValue;

            return Convert.ToInt32(result);
        }

        public static int SafeConvertToInt32(Int64 value)
        {
            // Clamps a long into int range, so 5000000000 becomes 2147483647 instead of wrapping
            // as an unchecked cast would.
            if (value > Int32.MaxValue) return Int32.MaxValue;
            if (value < Int32.MinValue) return Int32.MinValue;
            return (Int32)value;
        }

        public static int SafeConvertToInt32(decimal value)
        {
            // The decimal cast truncates toward zero, unlike the rounding in the object overload:
            // 2.7m gives 2 and -2.7m gives -2.
            if (value > Int32.MaxValue) return Int32.MaxValue;
            if (value < Int32.MinValue) return Int32.MinValue;
            return (Int32)value;
        }

        public static decimal SafeConvertToDecimal(object arg)
        {
            decimal result;
            // Parses straight to decimal with the same culture and style as SafeConvertToDouble,
            // so no double rounding is involved; unparsable text gives 0.
            Decimal.TryParse(cyrivo.helper.String.IfNull(arg), NumberStyles.Number, NumberFormatInfo.CurrentInfo, out result);
            return result;
        }
        #endregion
        #region Numeric: ConvertToBool, ConvertToInt32

        /// <summary>
        /// A generic T has no implicit conversion to long or decimal, so this binds to the object
        /// overload and goes through text parsing. A value is true when it is nonzero after
        /// rounding, so 0.4 rounds to 0 and gives false.
        /// </summary>
        public static bool ConvertToBool<T>(T value) where T : IComparable => SafeConvertToInt32(value) != 0;

        /// <summary>
        /// Unparsable text converts to 0 and therefore to false.
        /// </summary>
        public static bool ConvertToBool(object value) => SafeConvertToInt32(value) != 0;

        public static int ConvertToInt32(bool value) => (value == true ? 1 : 0);
        #endregion
        #region __________________________________________________Formatierung

        /// <summary>
        /// With a single argument this overload wins over the optional-parameter extension; it
        /// forwards two decimals with midpoints rounded away from zero.
        /// </summary>
        public static string FormatDecimalAT(decimal value) => FormatDecimalAT(value, 2, MidpointRounding.AwayFromZero);

        public static string FormatDecimalAT(
           this decimal value,
           int decimals = 2,
           MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            // Rounding first fixes the midpoint rule: 2.345 with two decimals becomes 2.35 away
            // from zero, where rounding half to even would give 2.34.
            value = decimal.Round(value, decimals, mode);
            // The pattern has exactly decimals zeros after the point and no grouping, and de-AT
            // supplies a comma as decimal separator, so 1234.5 formats as 1234,50.
            return value.ToString("0." + new string('0', decimals),
                   new CultureInfo("de-AT"));
        }
        #endregion
        #endregion
    }
}
