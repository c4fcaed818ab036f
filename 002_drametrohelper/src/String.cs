using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using drametro.helper.list;

namespace drametro.helper
{
    /// <summary>
    /// String helpers for null handling, slicing, reversing, replacing and checking user names and
    /// passwords. The class name hides System.String inside this namespace, so the built-in type is
    /// written as lower case string here.
    /// </summary>
    public static class String
    {
        /// <returns>
        /// Returns `input` if not null, otherwise returns empty string.
        /// </returns>
        public static string IfNull(this string input, bool optionTrimAll = false)
        {
            return IfNull(input, string.Empty, optionTrimAll);
        }

        /// <returns>
        /// Returns `input` if not null or empty, otherwise returns `nullString.
        /// </returns>
        public static string IfNull(string input, string nullString, bool optionTrimAll = false)
        {
            // A null fallback becomes the empty string, so the result is never null.
            if (nullString == null)
                nullString = string.Empty;

            // Only null is replaced. An empty input is returned as it is, not the fallback.
            string result = input ?? nullString;

            // With trimming on, a whitespace-only fallback also ends up empty.
            if (optionTrimAll)
                return result.Trim();

            return result;
        }

        /// <returns>
        /// Returns string representacion of `input``, if its not null or DBValue, otherwise returns empty string.
        /// </returns>
        public static string IfNull(this object input, bool optionTrimAll = false)
        {
            // DBNull, the value database readers use for a missing column, is treated like null so
            // it becomes the empty string rather than its text form.
            if (input != null && DBNull.Value.Equals(input) == false)
                return IfNull(input.ToString(), null, optionTrimAll);

            return string.Empty;
        }

        /// <returns>
        /// Returns string representacion of `input``, if its not null or DBValue, otherwise returns `nullString`.
        /// </returns>
        public static string IfNull(object input, string nullString, bool optionTrimAll = false)
        {
            if (input != null && System.DBNull.Value.Equals(input) == false)
                return IfNull(input.ToString(), nullString, optionTrimAll);

            return IfNull(null, nullString, optionTrimAll);
        }



        /// <summary>
        /// Exchanges two strings by using the given references.
        /// </summary>
        /// <param name="string1">first string</param>
        /// <param name="string2">second string</param>
        public static void Switch(ref string string1, ref string string2)
        {
            string tempString = string1;
            string1 = string2;
            string2 = tempString;
        }

        /// <summary>
        /// A negative count throws in Substring. A count greater than or equal to the length
        /// returns the whole string.
        /// </summary>
        public static string Left(string source, int count)
        {
            if (source == null)
            {
                return null;
            }

            if (source.Length > count)
            {
                return source.Substring(0, count);
            }
            else
            {
                return source;
            }
        }

        public static string Right(string source, int count)
        {
            if (source == null)
            {
                return null;
            }

            int l = source.Length;

            // With a negative count this condition holds and Substring then throws.
            if (l >= count)
            {
                return source.Substring(l - count, count);
            }
            else
            {
                return source;
            }
        }

        /// <summary>
        /// Returns the substring from left to the first appearance of the specified char.
        /// If the character cannot be found the source string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        public static string SubstringTo(string src, char c)
        {
            string result = src;

            // A null src throws here, unlike Left and Right, which return null.
            int index = src.IndexOf(c);

            if (index != -1) result = src.Substring(0, index);

            return result;
        }

        /// <summary>
        /// Returns the substring from left to the specified count of appearances of the specified char.
        /// If the character cannot be found the source string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        /// <param name="n">the count of specified characters</param>
        public static string SubstringTo(string src, char c, int n)
        {
            string result = src;

            int index = -1;

            for (; n > 0; n--)
            {
                // Pre-increment starts each search one character after the previous hit, so the
                // n-th occurrence is found. Example: "a.b.c" with '.' and n = 2 gives "a.b".
                index = src.IndexOf(c, ++index);
                if (index == -1)
                    break;
            }

            // When fewer than n occurrences exist, index is -1 and the whole source is returned.
            // With n <= 0 the loop never runs and the source also comes back whole.
            if (index != -1) result = src.Substring(0, index);

            return result;
        }

        /// <summary>
        /// Returns the substring from the specified character to the end of the source string. (excl. the specified character)
        /// If the character cannot be found an empty string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        public static string SubstringFrom(string src, char c)
        {
            string result = string.Empty;

            int index = src.IndexOf(c);

            // The ++ moves past the separator so it is left out. A separator at the end gives the
            // empty string.
            if (index != -1) result = src.Substring(++index);

            return result;
        }

        /// <summary>
        /// Returns the substring from the specified count of appearances of the specified character to the end of the source string. (excl. the specified character)
        /// If the character cannot be found an empty string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        /// <param name="n">the count of specified characters</param>
        public static string SubstringFrom(string src, char c, int n)
        {
            string result = string.Empty;

            int index = -1;

            for (; n > 0; n--)
            {
                // Same n-th occurrence search as SubstringTo. Example: "a.b.c" with '.' and n = 2
                // gives "c".
                index = src.IndexOf(c, ++index);
                if (index == -1)
                    break;
            }

            if (index != -1) result = src.Substring(++index);

            return result;
        }

        /// <summary>
        /// Returns the substring from the specified string to the end of the source string.
        /// If the specified character cannot be found an empty string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="trennstring">tells where to start</param>
        public static string SubstringFrom(string src, string trennstring, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(src))
            {
                return "";
            }

            if (string.IsNullOrEmpty(trennstring))
            {
                return "";
            }

            int index = 0;
            string chkString;

            if (ignoreCase)
            {
                // ToLower uses the current culture. It keeps lengths for ordinary text, which the
                // index mapping back into src relies on.
                chkString = src.ToLower();
                trennstring = trennstring.ToLower();
            }
            else
            {
                chkString = src;
            }

            // Uses the last occurrence, not the first, whatever the summary says. Example: "x/y/z"
            // with "/" gives "z". This LastIndexOf is culture-sensitive.
            index = chkString.LastIndexOf(trennstring);

            if (index == -1)
                return "";

            index += trennstring.Length;

            return src.Substring(index);
        }

        /// <summary>
        /// Returns te string containing the substring from the specified length to the end of the source string.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="length">the length</param>
        public static void SubstringFrom(ref string src, int length)
        {
            //check vars
            if (string.IsNullOrEmpty(src))
            {
                src = "";
                return;
            }

            // A length below 1 clears the string.
            if (length < 1)
            {
                src = "";
                return;
            }

            //checking the length
            if (src.Length - length < 0)
                return;

            if (src.Length < length)
                return;

            // Keeps the last length characters. Example: "abcdef" with 3 becomes "def".
            src = src.Substring(src.Length - length, length);
        }

        /// <summary>
        /// Returns the substring from the specified string to the end of the source string.
        /// If the specified string cannot be found the source string stays unchanged.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="trennstring">tells where to start</param>
        public static void SubstringFrom(ref string src, string trennstring, bool ignoreCase)
        {
            //check vars
            if (string.IsNullOrEmpty(src))
            {
                src = "";
                return;
            }

            // An empty separator leaves src unchanged, while the value-returning overload returns
            // the empty string in that case.
            if (string.IsNullOrEmpty(trennstring))
                return;

            int index = 0;
            string chkString;

            //ignoring case & preparing vars
            if (ignoreCase)
            {
                chkString = src.ToLower();
                trennstring = trennstring.ToLower();
            }
            else
            {
                chkString = src;
            }

            //get the index of last appearance of trennstring
            index = chkString.LastIndexOf(trennstring);

            //no appearance?
            if (index == -1)
                return;

            //set to char after trennstring
            index += trennstring.Length;

            //create substring from index to end
            src = src.Substring(index, src.Length - index);
        }

        /// <summary>
        /// Returns the substring from left to the last appearance of the specified character.
        /// If the character cannot be found the source string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        public static string SubstringToRightmostOf(string src, char c)
        {
            string result = src;

            int index = src.LastIndexOf(c);

            if (index != -1) result = src.Substring(0, index);

            return result;
        }

        /// <summary>
        /// Returns the substring from the last appearance of the specified character to the end of the source string. (excl. the specified character)
        /// If the character cannot be found an empty string is returned.
        /// </summary>
        /// <param name="src">source string</param>
        /// <param name="c">the specified character</param>
        public static string SubstringFromRightmostOf(string src, char c)
        {
            string result = string.Empty;

            int index = src.LastIndexOf(c);

            if (index != -1) result = src.Substring(++index);

            return result;
        }

        /// <summary>
        /// Returns the substring between the first appearance of the specified start and end characters.
        /// If the character cannot be found an empty string is returned.
        /// </summary>
        public static string SubstringBetween(string src, char start, char end)
        {
            string result = string.Empty;

            int index = src.IndexOf(start);

            if (index != -1)
            {
                index++;
                // The end character is searched only after the start character. With '(' and ')'
                // the text "a(b)c" gives "b", and "a)b(c" gives the empty string.
                int index2 = src.IndexOf(end, index);

                if (index2 != -1)
                    result = src.Substring(index, index2 - index);
            }

            return result;
        }

        /// <summary>
        /// Reverses all characters of the specified string starting from the end.
        /// </summary>
        /// <param name="src">the string to reverse</param>
        public static string Reverse(string src)
        {
            // Reverses UTF-16 code units, so a surrogate pair comes out in swapped order.
            char[] reverse = new char[src.Length];

            for (int i = src.Length - 1, j = 0; i >= 0; i--, j++)
            {
                reverse[j] = src[i];
            }

            return new string(reverse);
        }

        /// <summary>
        /// Reverses all characters of the specified string starting from the end.
        /// The parameter will be reversed.
        /// </summary>
        /// <param name="src">the string to reverse</param>
        public static void Reverse(ref string src)
        {
            char[] reverse = new char[src.Length];

            for (int i = 0; i < src.Length; i++)
            {
                reverse[i] = src[src.Length - 1 - i];
            }

            src = new string(reverse);
        }

        /// <summary>
        /// Skips the first start matches, then replaces up to count of them. A count below 1 means
        /// all. Example: "a-b-c-d" with "-" to "+", start 1 and count 1 gives "a-b+c-d".
        /// </summary>
        public static string Replace(string source, string find, string replacement,
          bool ignorecase, int start, int count)
        {
            //if there are 0 or less counts then set count to -1 to indicate the maximum count
            if (count < 1)
            {
                count = -1;
            }

            int pos = 0;
            int pos2 = 0;
            int findlength = find.Length;
            string chkString;
            string b = string.Empty;

            //preparing vars
            if (ignorecase)
            {
                // Lowering with the invariant culture keeps positions in chkString in step with
                // source. The IndexOf calls below are culture-sensitive, though.
                chkString = source.ToLower(CultureInfo.InvariantCulture);
                find = find.ToLower(CultureInfo.InvariantCulture);
            }
            else
            {
                chkString = source;
            }


            // An empty find would match at every position and never advance, so find must not be
            // empty.
            pos2 = chkString.IndexOf(find);
            int startcounter = -1;
            int finishedcounter = 0;

            while (pos2 != -1)
            {
                startcounter++;
                if (startcounter >= start)
                {
                    b += (source.Substring(pos, pos2 - pos) + replacement);
                    pos = pos2 + findlength;
                    pos2 = chkString.IndexOf(find, pos);

                    finishedcounter++;
                    if (count > -1 && finishedcounter >= count)
                        break;
                }
                else
                {
                    // Matches before start are copied over including the match text itself.
                    b += source.Substring(pos, pos2 - pos + findlength);
                    pos = pos2 + findlength;
                    pos2 = chkString.IndexOf(find, pos);
                }
            }

            // Appends the rest after the last handled match, which also covers the early exit once
            // count is reached.
            if (pos < source.Length)
            {
                b += source.Substring(pos, source.Length - pos);
            }

            return b;
        }

        public static string Replace(string source, string find, string replacement, bool ignoreCase)
        {
            return Replace(source, find, replacement, ignoreCase, 0, -1);
        }

        public static string Replace(string source, char find, string replacement)
        {
            return Replace(source, find, replacement, 0, -1);
        }

        /// <summary>
        /// Replace all occurrences of the specified char starting from start-index up to count with another string.
        /// </summary>
        public static string Replace(string source, char find, string replacement, int start, int count)
        {
            //if there are 0 or less counts then set count to -1 to indicate the maximum count
            if (count < 1)
            {
                count = -1;
            }

            int pos = 0;
            int pos2 = 0;
            string chkString = source;
            string b = string.Empty;


            pos2 = chkString.IndexOf(find);
            int startcounter = -1;
            int finishedcounter = 0;

            while (pos2 != -1)
            {
                startcounter++;
                if (startcounter >= start)
                {
                    b += (source.Substring(pos, pos2 - pos) + replacement);
                    pos = pos2 + 1;
                    pos2 = chkString.IndexOf(find, pos);

                    finishedcounter++;
                    if (count > -1 && finishedcounter >= count)
                        break;
                }
                else
                {
                    b += source.Substring(pos, pos2 - pos + 1);
                    pos = pos2 + 1;
                    pos2 = chkString.IndexOf(find, pos);
                }
            }

            if (pos < source.Length)
            {
                b += source.Substring(pos, source.Length - pos);
            }

            return b;
        }

        /// <summary>
        /// Replace all occurrences of the specified chars starting from start-index up to count with another string.
        /// </summary>
        public static string Replace(string source, char[] find, string replacement, int start, int count)
        {
            // Each character is applied to the output of the previous pass. Characters that appear
            // inside replacement can therefore be replaced again by later passes, and start and
            // count apply to each character separately.
            for (int i = 0; i < find.Length; i++)
            {
                source = Replace(source, find[i], replacement, start, count);
                // Nothing is left to replace once the text is empty.
                if (source == string.Empty) break;
            }

            return source;
        }

        public static string Replace(string source, char[] find, string replacement)
        {
            return Replace(source, find, replacement, 0, -1);
        }

        public static string ReplaceLeadingString(string source, string find, string replacement, bool ignoreCase)
        {
            // The escaped find is anchored at the start, so only a leading match is replaced, and
            // at most once. Note that replacement is still read as a substitution pattern, so a
            // '$' in it has special meaning.
            string pattern = "^" + Regex.Escape(find);

            if (ignoreCase)
            {
                return Regex.Replace(source, pattern, replacement, RegexOptions.IgnoreCase);
            }
            else
            {
                return Regex.Replace(source, pattern, replacement);
            }
        }

        public static string TrimToSingleSpace(string source)
        {
            // Repeats until no double space is left, because one Replace pass turns three spaces
            // into two. Example: five spaces go to three, then two, then one.
            while (source.IndexOf("  ") > -1)
            {
                source = source.Replace("  ", " ");
            }

            return source;
        }

        public static string TrimToSingleChar(string source, char c)
        {
            string doubled = new string(c, 2);
            string singlestr = new string(c, 1);

            // Repeats for the same reason as TrimToSingleSpace, because runs longer than two need
            // more than one pass.
            while (source.IndexOf(doubled) > -1)
            {
                source = source.Replace(doubled, singlestr);
            }

            return source;
        }

        public static string[] CopyToStringArray(IList col)
        {
            string[] arr = new string[col.Count];

            for (int i = 0; i < col.Count; i++)
            {
                // Null and DBNull elements become the empty string, so the array never holds null.
                arr[i] = IfNull(col[i]);
            }

            return arr;
        }



        /// <summary>
        /// Check if a string contains any of the specified chars.
        /// </summary>
        public static bool CharContains(string source, char[] find)
        {
            // A null or empty source contains nothing and returns false before find is used.
            if (string.IsNullOrEmpty(source))
            {
                return false;
            }

            foreach (char c in find)
            {
                if (source.IndexOf(c) > -1)
                {
                    return true;
                }
            }

            return false;
        }

        public static int CharCount(string src, char find)
        {
            int count = 0;

            foreach (char c in src)
            {
                if (c == find)
                    count++;
            }

            return count;
        }

        public static char CharRightmost(string src)
        {
            // An empty string yields '\0'. A null string throws.
            if (src.Length > 0)
                return src[src.Length - 1];

            return '\0';
        }

        /// <summary>
        /// Cars a-z
        /// </summary>
        public static bool CharIsAtoZ(string s, int index)
        {
            return CharIsAtoZ(s[index]);
        }

        /// <summary>
        /// Chars a-z
        /// </summary>
        public static bool CharIsAtoZ(char c)
        {
            // Letters are folded to upper case with the invariant culture, and only the ASCII range
            // A to Z passes, so umlauts return false.
            char upperCasedChar = Char.ToUpper(c, CultureInfo.InvariantCulture);

            if (upperCasedChar >= 'A' && upperCasedChar <= 'Z')
                return true;

            return false;
        }

        /// <summary>
        /// Printable chars ...!"#%&()*+,-./0123456789:;<=>?ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz§äöü=
        /// </summary>
        public static bool CharIsPrintable(char c)
        {
            // Ranges are compared by UTF-16 value. Code 182 to 226 includes accented Latin-1
            // letters such as 'Ä' and 'ß'. The single & evaluates both sides of each range test.
            return (((c >= '*') & (c <= '.')) || ((c >= '0') & (c <= 'Z'))
                || ((c >= '_') & (c <= 'z')) || ((c >= 182) & (c <= 226)) || c == '\r' || c == ' '
                || c == '!' || c == '"' || c == '#' || c == '%' || c == '&' || c == '(' || c == ')'
                || c == '/' || c == '§' || c == 'ä' || c == 'ö' || c == 'ü');
        }



        /// <summary>
        /// Invalid if username contains a whitespace.
        /// Invalid if username consists of only numbers.
        /// Invalid if username does not contain only characters "0-9a-zäüöA-ZÄÜÖß_-".
        /// </summary>
        public static JoinList<string> CheckValidUserName(string name, int minLength)
        {
            // All failing rules are collected so the user sees every message at once. Only an
            // empty name stops early.
            var list = new JoinList<string>();

            // usernames have to be filled:
            if (string.IsNullOrEmpty(name))
            {
                list.Add("Bitte gib einen Namen ein.");
                return list;
            }

            // no whitespace in usernames:
            if (name.Any(char.IsWhiteSpace))
            {
                list.Add("Der Name darf keine Leerzeichen enthalten.");
            }

            // check if name only contains digits
            if (name.Length > 0 && name.All(char.IsDigit))
            {
                list.Add("Der Name darf nicht allein aus Ziffern bestehen.");
            }

            // check if name contains only 'aA-zZäüöÄÜÖ_0-9'
            if (name.Length > 0 && !Regex.IsMatch(name, @"^([0-9a-zA-ZäöüÄÖÜß_\-])+$"))
            {
                list.Add("Der Name darf nur Zeichen und Zahlen enthalten.");
            }

            // check if name is too short
            if (name.Length > 0 && name.Length < minLength)
            {
                list.Add($"Der Name muss aus mindestens {minLength} Zeichen bestehen.");
            }

            return list;
        }

        public static bool IsValidUserName(this string value, int minLength)
        {
            // A name is valid only when no rule added a message.
            return CheckValidUserName(value, minLength).Count == 0;
        }



        /// <summary>
        /// Password is invalid if it contains a whitespace character.
        /// </summary>
        public static JoinList<string> CheckValidUserPwd(string pwd, int minLength)
        {
            var list = new JoinList<string>();


            // passwords have to be filled:
            if (string.IsNullOrEmpty(pwd))
            {
                list.Add("Bitte gib ein Passwort ein.");
                return list;
            }

            // no whitespace in pwd:
            if (pwd.Any(char.IsWhiteSpace))
            {
                list.Add("Das Passwort darf keine Leerzeichen enthalten.");
            }

            // check if pwd is too short
            if (pwd.Length > 0 && pwd.Length < minLength)
            {
                list.Add($"Das Passwort muss aus mindestens {minLength} Zeichen bestehen.");
            }

            // check if pwd has no digits
            if (pwd.Length > 0 && !pwd.Any(char.IsDigit))
            {
                list.Add("Das Passwort muss zumindest 1 Ziffer enthalten.");
            }

            // check if pwd only contains digits
            if (pwd.Length > 0 && pwd.All(char.IsDigit))
            {
                list.Add("Das Passwort darf nicht allein aus Ziffern bestehen.");
            }

            // check if pwd chars are distinct
            if (pwd.Length >= minLength && pwd.Distinct().Count() == 1)
            {
                list.Add("Das Passwort muss aus unterschiedlichen Zeichen und Ziffern bestehen.");
            }

            return list;
        }

        public static bool IsValidUserPwd(this string pwd, int minLength)
        {
            return CheckValidUserPwd(pwd, minLength).Count == 0;
        }
    }
}
