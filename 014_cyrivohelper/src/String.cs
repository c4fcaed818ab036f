using System.Collections.Generic;

namespace cyrivo.helper;

public static class String
{
    #region IfNull

    /// <summary>
    /// <see langword="input"/> wird überprüft, ob er <see langword="null"/>  ist.
    /// Wenn input <see langword="null"/> ist, wird nullstring geliefert, ansonsten input.
    /// </summary>
    /// <param name="input">Eingabe</param>
    /// <param name="nullstring">Wert, der bei "null" ersatzweise zurück geliefert wird.</param>
    /// <returns>
    /// Wenn input <see langword="null"/> ist, wird nullstring geliefert, ansonsten input.
    /// </returns>
    public static string IfNull(string input, string nullstring)
    {
        return input ?? nullstring;
    }

    /// <summary>
    /// <see langword="input"/> wird überprüft, ob er <see langword="null"/>  ist.
    /// Wenn input <see langword="null"/> ist, wird string.Empty geliefert, ansonsten input.
    /// </summary>
    public static string IfNull(this string input)
    {
        return input ?? string.Empty;
    }

    /// <summary>
    /// <see langword="input"/> wird überprüft, ob er <see langword="null"/>  ist.
    /// Wenn input <see langword="null"/> ist, wird string.Empty geliefert,
    /// ansonsten wird die ToString() Methode des Objektes input aufgerufen und als Ergebniss geliefert.
    /// </summary>
    public static string IfNull(object input)
    {
        if (input != null)
            return input.ToString();
        return string.Empty;
    }

    /// <summary>
    /// <see langword="input"/> wird überprüft, ob er <see langword="null"/>  ist.
    /// Wenn input <see langword="null"/> ist, wird nullstring geliefert,
    /// ansonsten wird die ToString() Methode des Objektes input aufgerufen und als Ergebniss geliefert.
    /// </summary>
    /// <param name="input">Eingabe</param>
    /// <param name="nullstring">Wert, der bei "null" ersatzweise zurück geliefert wird.</param>
    /// <returns>
    /// Wenn input <see langword="null"/> ist, wird nullstring geliefert, ansonsten input.
    /// </returns>
    public static string IfNull(object input, string nullstring)
    {
        if (input != null)
            return input.ToString();
        return nullstring;
    }

    #endregion

    #region Among

    /// <summary>
    /// Prüft, ob <see langword="searchfor"/> in der Sammlung von strings <see langword="amongthis"/> vorkommt. 
    /// <br/>Wenn, ja wird <see langword="true"/> geliefert, ansonsten false.
    /// </summary>
    /// <param name="searchfor">Der string, nach dem in der Sammlung gesucht werden soll.</param>
    /// <param name="amongthis">Die Sammlung in der gesucht werden soll.</param>
    /// <returns>
    /// Liefert <see langword="true"/>, wenn <see langword="searchfor"/> in der Sammlung <see langword="amongthis"/>
    /// vorkommt, ansonsten <see langword="false"/>.
    /// </returns>
    public static bool Among(string searchfor, IEnumerable<string> amongthis)
    {
        // A null collection gives false instead of throwing.
        if (amongthis != null)
            foreach (string item in amongthis)
            {
                // The comparison is ordinal and case-sensitive (string ==). A null searchfor
                // matches a null item.
                if (searchfor == null && item == null)
                    return true;
                if (item == searchfor)
                    return true;
            }

        return false;
    }

    #endregion

    #region Switch

    /// <summary>
    /// Vertauscht die beiden Strings untereinander
    /// </summary>
    public static void Switch (ref string string1, ref string string2)
    {
        //beim Vertauschen muss netürlich ein Hilfsparameter mit dem alten Wert von string1 existieren.
        string hilf = string1;
        //jetzt eben einfach in 1 packen, was drin ist in drin2 und was in 2 ist das steht dann ja noch in hilf.
        string1 = string2;
        string2 = hilf;
    }

    #endregion

    #region Left / Right

    /// <summary>
    /// Holt von links <see langword="count"/> Stellen aus <c>"source"</c>.
    /// <br/>(Synonym für <c>"source.Substring(0,count)"</c>)
    /// </summary>
    /// <param name="source">Quelle</param>
    /// <param name="count">Anzahl der zu holenden Stellen</param>
    public static string Left(string source, int count)
    {
        // Null in gives null out. Example: Left("abcdef", 3) is "abc"; Left("ab", 5) is "ab". A
        // negative count reaches Substring when source is non-empty, and Substring throws.
        if (source == null)
            return null;

        if (source.Length > count)
            return source.Substring(0, count);
        else
            return source;
    }

    /// <summary>
    /// Holt von <c>rechts</c> <c>count</c> Stellen aus <c>"source"</c>.
    /// <br/>(Synonym für <c>"source.Substring(source.Length-count,count)"</c>)
    /// </summary>
    /// <param name="source">Quelle</param>
    /// <param name="count">Anzahl der zu holenden Stellen</param>
    public static string Right(string source, int count)
    {
        if (source == null)
            return null;

        // Example: Right("abcdef", 2) is "ef". If count is greater than the length, source comes
        // back unchanged.
        int length = source.Length;
        if (length >= count)
            return source.Substring(length - count, count);
        else
            return source;
    }

    #endregion

    #region SubstringTo

    /// <summary>
    /// Analog "Left". src wird von links bis zur angegebenen length zurückgegeben.
    /// Die Funktion liefert <see cref="string.Empty"/>, wenn length kleiner ist als 1 oder aber src null oder string.empty ist.
    /// <br/>Liefert auch length größer als src.length dann wird src geliefert.
    /// </summary>
    public static string SubstringTo(string src, int length)
    {
        // Unlike Left, null and empty input give "" rather than null, and a length below 1 gives
        // "".
        if (string.IsNullOrEmpty(src))
            return "";

        if (length < 1)
            return "";

        if (length > src.Length)
            return src;

        return src.Substring(0, length);
    }

    /// <summary>
    /// Liefert den Teil links, von src bis zu dem Zeichen c.
    /// trenntchar c steht danach nicht mehr in src.
    /// </summary>
    public static string SubstringTo(string src, char c)
    {
        string res = src;
        // A null src throws here. If c does not occur, the whole src is returned. Example:
        // ("key=value", '=') gives "key".
        int pos = src.IndexOf(c);
        if (pos != -1)
            res = src.Substring(0, pos);

        return res;
    }

    /// <summary>
    /// Liefert den Teil links, von src bis n mal vorkommen von Zeichen c.
    /// trenntchar c steht danach nicht mehr in src.
    /// </summary>
    public static string SubstringTo(string src, char c, int n)
    {
        string res = src;
        int pos = -1;
        // Example: ("a.b.c.d", '.', 2) gives "a.b". If there are fewer than n occurrences, or n <=
        // 0, pos ends at -1 and the whole src is returned.
        while (n > 0)
        {
            // Each search starts one past the previous hit, so the same character is never counted
            // twice.
            pos = src.IndexOf(c, pos + 1);
            if (pos == -1)
                break;
            n--;
        }

        if (pos != -1)
            res = src.Substring(0, pos);

        return res;
    }

    /// <summary>
    /// Liefert von der verarbeitenden Instanz den als erstes mit dem Parameter bestimmten Teil.
    /// </summary>
    public static void SubstringTo(ref string src, int length)
    {
        // This ref overload mirrors the returning one: src becomes "" for null, empty or length <
        // 1, and stays unchanged when length exceeds it.
        if (string.IsNullOrEmpty(src))
        {
            src = "";
            return;
        }

        if (length < 1)
        {
            src = "";
            return;
        }

        if (length > src.Length)
            return;

        src = src.Substring(0, length);
    }

    #endregion

    #region SubstringFrom

    /// <summary>
    /// Liefert den Teil rechts, von src nach dem ersten Vorkommen des Zeichens c.
    /// trenntchar c steht danach nicht mehr im Ergebnis. Kommt c nicht vor, wird string.Empty geliefert.
    /// </summary>
    public static string SubstringFrom(string src, char c)
    {
        string res = string.Empty;
        // Unlike SubstringTo, a missing c gives "" rather than src. Example: ("key=value", '=')
        // gives "value".
        int pos = src.IndexOf(c);
        if (pos != -1)
            res = src.Substring(pos + 1);

        return res;
    }

    /// <summary>
    /// Liefert den Teil rechts, von src nach dem n-ten Vorkommen des Zeichens c.
    /// trenntchar c steht danach nicht mehr im Ergebnis. Kommt c nicht n mal vor, wird string.Empty geliefert.
    /// </summary>
    public static string SubstringFrom(string src, char c, int n)
    {
        string res = string.Empty;
        int pos = -1;
        // Example: ("a.b.c", '.', 2) gives "c". Fewer than n occurrences, or n <= 0, leaves pos at
        // -1 and gives "".
        for (; n > 0; n--)
        {
            pos = src.IndexOf(c, pos + 1);
            if (pos == -1)
                break;
        }

        if (pos != -1)
            res = src.Substring(pos + 1);

        return res;
    }

    /// <summary>
    /// Analog wie <see cref="Right(string,int)"/> nur Rückgabe-Wert ist string.empty, wenn length kleiner ist als 1
    /// oder <paramref name="src"/> null oder string.empty ist.
    /// </summary>
    public static string SubstringFrom(string src, int length)
    {
        if (string.IsNullOrEmpty(src))
            return "";

        if (length < 1)
            return "";

        // If length is longer than src, src comes back whole. Example: SubstringFrom("abcdef", 2)
        // is "ef".
        if (src.Length - length < 0)
            return src;

        if (src.Length < length)
            return src;

        return src.Substring(src.Length - length, length);
    }

    /// <summary>
    /// Liefert den letzten Teil von <paramref name="src"/>
    /// nach dem in <paramref name="trennstring"/> vorgegebenen Teilstring.
    /// <see langword="Ez. wäre:"/>SubstringFrom("http://cyrivo.google.de/?q=test","q=");
    /// <see langword="Ergebnis:"/>test
    /// </summary>
    /// <param name="ignoreCase">Groß- und Kleinschreibung ignorieren</param>
    public static string SubstringFrom(string src, string trennstring, bool ignoreCase)
    {
        if (string.IsNullOrEmpty(src))
            return "";

        if (string.IsNullOrEmpty(trennstring))
            return "";

        int pos = 0;

        string a;
        if (ignoreCase)
        {
            // Only the lowered copy is searched. The cut is taken from the original src, so the
            // result keeps its original case.
            a = src.ToLower();
            trennstring = trennstring.ToLower();
        }
        else
            a = src;

        // The last occurrence is used, so "a=b=c" with "=" gives "c".
        pos = a.LastIndexOf(trennstring, System.StringComparison.Ordinal);

        if (pos == -1)
        {
            return "";
        }
        // Skip past the separator. Example: "x?q=test" with "q=": the match is at 2, plus 2 gives
        // 4, and Substring(4, 4) is "test".
        pos += trennstring.Length;

        return src.Substring(pos, src.Length - pos);
    }

    /// <summary>
    /// Analog wie <see cref="Right(string, int)"/> nur Rückgabe-Wert ist string.empty, wenn length kleiner ist als 1
    /// oder <paramref name="src"/> null oder string.empty ist.
    /// src wird bearbeitet.
    /// </summary>
    public static void SubstringFrom(ref string src, int length)
    {
        if (string.IsNullOrEmpty(src))
        {
            src = "";
            return;
        }

        if (length < 1)
        {
            src = "";
            return;
        }

        if (src.Length - length < 0)
            return;

        if (src.Length < length)
            return;

        src = src.Substring(src.Length - length, length);
    }

    /// <summary>
    /// Liefert den letzten Teil von <paramref name="src"/> nach dem in <paramref name="trennstring"/> vorgegebenen Teilstring 
    /// und(!) § src wird durch das Ergebnis überschrieben.
    /// </summary>
    /// <param name="ignoreCase">Groß- und Kleinschreibung ignorieren</param>
    public static void SubstringFrom(ref string src, string trennstring, bool ignoreCase)
    {
        if (string.IsNullOrEmpty(src))
        {
            src = "";
            return;
        }

        // Unlike the returning overload, an empty trennstring or a separator that is not found
        // leaves src unchanged instead of setting "".
        if (string.IsNullOrEmpty(trennstring))
            return;

        int pos = 0;

        string a;
        if (ignoreCase)
        {
            a = src.ToLower();
            trennstring = trennstring.ToLower();
        }
        else
            a = src;

        pos = a.LastIndexOf(trennstring, System.StringComparison.Ordinal);

        if (pos == -1)
            return;

        pos += trennstring.Length;

        src = src.Substring(pos, src.Length - pos);
    }

    #endregion

    #region SubstringToRightmostOf, SubstringFromRightmostOf, SubstringBetween

    /// <summary>
    /// Liefert den Teil links, von src bis zu dem Zeichen Rechts in src! c.
    /// trenntchar c steht danach nicht mehr in src.
    /// Z.B. wte="MeppelepP"; v=SubstringToRightmostOf(wte,'p'); v ist jetzt "Meppele".
    /// </summary>
    public static string SubstringToRightmostOf(string src, char c)
    {
        string res = src;
        // Case-sensitive. "MeppelepP" with 'p' finds index 7 and gives "Meppele". If c is not
        // found, src is returned whole.
        int pos = src.LastIndexOf(c);
        if (pos != -1)
            res = src.Substring(0, pos);

        return res;
    }

    /// <summary>
    /// Liefert den Teil rechts, von src bis zu dem Zeichen Rechts in src! c.
    /// trenntchar c steht danach nicht mehr in src.
    /// Z.B. wte="MeppelepP"; v=SubstringFromRightmostOf(wte,'p'); v ist jetzt "P".
    /// </summary>
    public static string SubstringFromRightmostOf(string src, char c)
    {
        string res = string.Empty;
        // If c is not found, the result is "", not src.
        int pos = src.LastIndexOf(c);
        if (pos != -1)
            res = src.Substring(pos + 1);

        return res;
    }

    /// <summary>
    /// Eine Mischung von <code>SubstringTo(src, c, n)</code> und <code>SubstringFrom(src, c, n)</code>.
    /// Src ist wird von der Funktion NICHT verändert, aber der Ergebnisstring besteht nur dem Teil, der zwischen dem ersten Vorkommen
    /// von start und dem darauf folgenden Vorkommen von end ist.
    /// </summary>
    public static string SubstringBetween(string src, char start, char end)
    {
        string res = string.Empty;
        int pos1 = src.IndexOf(start);
        if (pos1 != -1)
        {
            // Step past the start character, so that the search for end begins after it. This also
            // works when start and end are the same character.
            pos1++;
            // Example: ("f(x)", '(', ')') gives "x". If end does not follow start, the result is
            // "".
            int pos2 = src.IndexOf(end, pos1);
            if (pos2 != -1)
                res = src.Substring(pos1, pos2 - pos1);
        }
        return res;
    }

    /// <summary>
    /// Function : Reverse_String (Returns: This function returns the reversed string.)
    /// <para>Syntax   : Reverse_String(Source string)</para>
    /// <para>Parameters:</para>
    /// <para>SourceStr string, the source string.</para>
    /// </summary>
    /// <param name="src">The string to be reversed syntax: Reverse_String (string src)</param>
    /// <returns>This function returns the reversed string</returns>
    public static string Reverse(string src)
    {
        // This reverses UTF-16 code units one by one, so a surrogate pair comes out with its two
        // halves swapped. A null src throws.
        char[] chararray = new char[src.Length];
        int x, y;
        for (x = src.Length - 1, y = 0; x >= 0; x--, y++)
            chararray[y] = src[x];
        return new string(chararray);
    }

    /// <summary>
    /// Function : Reverse_Str (Returns: This function returns the reversed string.)
    /// <para>Syntax   : Reverse_String(ByRef Source string)</para>
    /// <para>Parameters:</para>
    /// <para>ByRef string src, the source string.</para>
    /// </summary>
    /// <param name="src">The string to be reversed syntax: Reverse_String (string src)</param>
    public static void Reverse(ref string src)
    {
        char[] chararray = new char[src.Length];
        for (int i = 0; i < src.Length; i++)
        {
            chararray[i] = src[src.Length - 1 - i];
        }
        src = new string(chararray);
    }

    #endregion

    #region Replace
    /// <summary>
    /// Replaces text in a String.<br/>
    /// Allows specification of the starting position, number of replacements and whether to ignore case.<br/>
    /// Inspired by VB6, with the addition of start and count.
    /// </summary>
    /// <param name="source">String contains text to be replaced</param>
    /// <param name="find">String represents text to find</param>
    /// <param name="replacement">String represents replacement text</param>
    /// <param name="ignorecase">If <c>true</c> string ignores case</param>
    /// <param name="start">Int represents start position</param>
    /// <param name="count">Int represents number of replacements to make, or -1 for all</param>
    public static string Replace(string source, string find, string replacement, bool ignorecase, int start, int count)
    {
        // Any count below 1, including 0, means "replace all".
        if (count < 1)
        {
            count = -1;
        }
        int i = 0;
        int j = 0;
        int findLen = find.Length;
        if (findLen == 0)
            return source;
        string src;
        string result = string.Empty;
        if (ignorecase)
        {
            // Both sides are lowered with the invariant culture so that match positions line up
            // with source. The pieces copied into the result come from the original source.
            src = source.ToLower(System.Globalization.CultureInfo.InvariantCulture); //this may be a better way.
            find = find.ToLower(System.Globalization.CultureInfo.InvariantCulture);
        }
        else
            src = source;

        // IndexOf compares ordinally, so match lengths always equal findLen.
        j = src.IndexOf(find, System.StringComparison.Ordinal); //initial search position
        // loops is the zero-based number of the match, so start counts occurrences, not character
        // positions. Example: ("a-b-c-d", "-", "+", false, 1, 1) gives "a-b+c-d".
        int loops = -1;
        int numberOfReplacements = 0;
        while (j != -1)
        {
            loops++;
            if (loops >= start)
            {
                result = result + source.Substring(i, j - i) + replacement; //add up to the start, and then the replacement
                i = j + findLen; //start right after the end
                j = src.IndexOf(find, i, System.StringComparison.Ordinal); //get the next one
                numberOfReplacements++;
                if (count > -1 && numberOfReplacements >= count)
                {
                    break; //too many replacements
                }
            }
            else
            { //just add the skipped replacement
                result = result + source.Substring(i, j - i + findLen);
                i = j + findLen; //start right after the end
                j = src.IndexOf(find, i, System.StringComparison.Ordinal); //get the next one
            }
        }
        // Append whatever follows the last handled match, including everything after an early
        // break on count.
        if (i < source.Length)
        {
            result = result + source.Substring(i, source.Length - i); //pick up the rest
        }
        return result;
    }

    /// <summary>
    /// Replaces text in a String.<br/>
    /// Allows specification of whether to ignore case.
    /// Inspired by VB6.<br/>
    /// Replaces all instaces of <c>"find"</c> with <c>"replacement"</c>
    /// in <c>"source"</c>, ignoring case if <c>"ignorecase"</c> is <c>true</c>.
    /// </summary>
    /// <param name="source">String contains text to be replaced</param>
    /// <param name="find">String represents text to find</param>
    /// <param name="replacement">String represents replacement text</param>
    /// <param name="ignoreCase">If <c>true</c> string ignores case</param>
    public static string Replace(string source, string find, string replacement, bool ignoreCase)
    {
        return Replace(source, find, replacement, ignoreCase, 0, -1);
    }

    /// <summary>
    /// Replaces text in a String, including the lightweight <c>char</c>.<br/>
    /// This function will find none, or all instances of the character <c>"find"</c>
    /// in the string <c>"source"</c>, and replace them with the string <c>"replacement"</c>.
    /// </summary>
    /// <param name="source">Source string</param>
    /// <param name="find">Character to find</param>
    /// <param name="replacement">Replacement string</param>
    public static string Replace(string source, char find, string replacement)
    {
        return Replace(source, find, replacement, 0, -1);
    }

    /// <summary>
    /// Replaces text in a String, including the lightweight <c>char</c>.<br/>
    /// Allows specification of the starting position, and number of replacements to make.<br/>
    /// </summary>
    /// <param name="source">Source string</param>
    /// <param name="find">Character to find</param>
    /// <param name="replacement">Replacement string</param>
    /// <param name="start">Integer, starting position</param>
    /// <param name="count">Integer, number of replacements to make, or -1 for all</param>
    public static string Replace(string source, char find, string replacement, int start, int count)
    {
        // Same start/count rules as the string overload, but the match is an exact char compare
        // with no case option.
        if (count < 1)
        {
            count = -1;
        }
        int i = 0;
        int j = 0;
        string result = string.Empty;

        j = source.IndexOf(find);
        int loops = -1;
        int numberOfReplacements = 0;
        while (j != -1)
        {
            loops++;
            if (loops >= start)
            {
                result = result + source.Substring(i, j - i) + replacement;
                i = j + 1; //start right after the end
                j = source.IndexOf(find, i);
                numberOfReplacements++;
                if (count > -1 && numberOfReplacements >= count)
                {
                    break; //too many replacements
                }
            }
            else
            { //just add the skipped replacement
                result = result + source.Substring(i, j - i + 1);
                i = j + 1; //start right after the end
                j = source.IndexOf(find, i);
            }
        }
        if (i < source.Length)
        {
            result = result + source.Substring(i, source.Length - i);
        }
        return result;
    }

    /// <summary>
    /// Replaces text in a String, including the String[].<br/>
    /// Allows specification of the starting position, and number of replacements to make.<br/>
    /// Inspired by VB6.<br/>
    /// Calls <c>Replace (string, ...)</c> in a successive manner, replacing an given set of chars, with a string.
    /// </summary>
    /// <param name="source">String to search</param>
    /// <param name="find">Character Array</param>
    /// <param name="replacement">Replacement String</param>
    /// <param name="start">Integer, starting position</param>
    /// <param name="count">Integer, number of replacements to make, or -1 for all</param>
    public static string Replace(string source, char[] find, string replacement, int start, int count)
    {
        // Each char is applied in turn to the output of the previous pass, and start/count apply
        // separately per char. A replacement containing a later char of find gets replaced again.
        // Example: "a,b;c" with {',', ';'} and " " gives "a b c".
        for (int r = 0; r < find.Length; r++)
        {
            source = Replace(source, find[r], replacement, start, count);
            // Further passes over an empty string cannot change anything.
            if(source == string.Empty)
            {
                break;
            }
        }
        return source;
    }

    /// <summary>
    /// Replaces character text in a String, including the char[].<br/>
    /// Allows specification of the starting position, and number of replacements to make.<br/>
    /// Inspired by VB6.<br/>
    /// Calls <c>Replace (string, ...)</c> in a successive manner, replacing an given set of chars, with a string.
    /// </summary>
    /// <param name="source">String to search</param>
    /// <param name="find">Character Array; for each char in find, the single char overload of this function is called</param>
    /// <param name="replacement">Replacement String</param>
    public static string Replace(string source, char[] find, string replacement)
    {
        return Replace(source, find, replacement, 0, -1);
    }

    /// <summary>
    /// Replaces strings, Allows specification of whether to ignore case. The given string will be replaced only when it is at the beginning,
    /// for all other instances nothing happens at all.
    /// </summary>
    /// <param name="source">String contains text to be replaced</param>
    /// <param name="find">String represents text to find</param>
    /// <param name="replacement">String represents replacement text</param>
    /// <param name="ignoreCase">If <c>true</c> string ignores case</param>
    public static string ReplaceLeadingString(string source, string find, string replacement, bool ignoreCase)
    {
        // Escape makes find match literally, and "^" anchors the match at the start, so at most
        // one match is replaced. replacement is still a regex substitution pattern, so "$"
        // sequences in it are interpreted.
        var search = "^" + System.Text.RegularExpressions.Regex.Escape(find);
        if (ignoreCase)
        {
            return System.Text.RegularExpressions.Regex.Replace(source, search, replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        else
        {
            return System.Text.RegularExpressions.Regex.Replace(source, search, replacement);
        }
    }
    #endregion

    #region TrimToSingleSpace, TrimToSingleChar

    /// <summary>
    /// Aus einem string source werden alle Doppelblanks
    /// und der Ergebnisstring zurückgegeben.
    /// </summary>
    public static string TrimToSingleSpace(string source)
    {
        // Each pass turns pairs into single spaces, so a run of 4 spaces needs two passes: "a
        // b", then "a  b", then "a b". Only ' ' is handled, not tabs. A null source throws.
        if (source.IndexOf("  ") > -1)
        {
            source = source.Replace("  ", " ");
            return TrimToSingleSpace(source);//rekursive!, solange gefunden wird.
        }
        return source;
    }

    /// <summary>
    /// Trimmt aus source alle doppelten chars raus, die als char mitgegeben werden.
    /// </summary>
    public static string TrimToSingleChar(string source, char c)
    {
        // h is the doubled char and _h the single one. The loop repeats until no pair is left, as
        // with spaces.
        var h = new string(c, 2);
        var _h = new string(c, 1);

        while (source.IndexOf(h, System.StringComparison.Ordinal) > -1)
        {
            source = source.Replace(h, _h); //aus "  " mach " " bzw. aus "++" mach ein "+"
        }
        return source;
    }
    #endregion

    #region CopyToStringArray
    /// <summary>
    /// Liefert ein Array mit Strings der in col angegebenen IList.
    /// </summary>
    public static string[] CopyToStringArray(System.Collections.IList col)
    {
        string[] erg = new string[col.Count];
        for (int i = 0; i < col.Count; i++)
        {
            // Null entries become "". Other entries go through ToString.
            erg[i] = cyrivo.helper.String.IfNull(col[i]);
        }
        return erg;
    }
    #endregion

    #region CharContains, CharCount, CharRightmost

    /// <summary>
    /// Wenn in source in mind 1 Vorkommen der in mit mitgegebenen chars vorkommt, wird true geliefert, ansonsten false.
    /// </summary>
    public static bool CharContains(string source, char[] find)
    {
        // Null or empty source gives false. A null find throws.
        if (string.IsNullOrEmpty(source))
            return false;

        foreach (char c in find)
        {
            if (source.IndexOf(c) > -1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// liefert die Anzahl der in find mitgegebenen chars in src enthalten sind.
    /// </summary>
    public static int CharCount(string src, char find)
    {
        int res = 0;
        for (int i = 0; i < src.Length; i++)
        {
            // Exact, case-sensitive char comparison.
            if (src[i] == find)
                res = res + 1;
        }
        return res;
    }

    /// <summary>
    /// Liefert den Char rechts aus source,
    /// hm. ein Char?? sollte es nicht eher string sein source?
    /// </summary>
    public static char CharRightmost(string src)
    {
        if (src.Length > 0)
            return src[src.Length - 1];
        // '\0' marks an empty string. It cannot be told apart from a string that ends in '\0'.
        return '\0';
    }
    #endregion

    #region CharIsAtoZ, CharIsPrintable

    /// <summary>
    /// Wahr, wenn das Zeichen an der Stelle index von A-Z (ohne Beachtung der Groß- und Kleinschreibung) ist.
    /// </summary>
    public static bool CharIsAtoZ(string s, int index)
    {
        // An index outside s throws.
        return CharIsAtoZ(s[index]);
    }

    /// <summary>
    /// Wahr, wenn das übergebene Zeichen von A-Z (ohne Beachtung der Groß- und Kleinschreibung) ist.
    /// </summary>
    public static bool CharIsAtoZ(char c)
    {
        // Only ASCII A–Z count after invariant upper-casing. For example, 'ä' becomes 'Ä', which
        // lies outside the range, so the result is false.
        char upper = char.ToUpper(c, System.Globalization.CultureInfo.InvariantCulture);
        if (upper >= 'A' && upper <= 'Z')
            return true;
        return false;
    }

    /// <summary>
    /// Wenn c von den Werten nicht in den folgenden Grenzen ist:
    /// '*' bis '.' oder 
    /// '0' bis 'Z' oder 
    /// '_' bis 'z' oder 
    /// 182 bis 226 oder '\r' oder ' ' oder '!' oder '\"' oder '#' oder '%' oder '&amp;' oder '(' oder ')'  oder
    /// '/' oder '§' oder 'ä' oder 'ö' oder 'ü'
    /// wird false geliefert, ansonsten true.
    /// </summary>
    public static bool CharIsPrintable(char c)
    {
        // '\r' counts, but '\n' and tab do not. '$', '\'', and '[' through '^' fall between the
        // listed ranges and give false.
        return
        (
            ((c >= '*') & (c <= '.')) ||
            ((c >= '0') & (c <= 'Z')) ||
            ((c >= '_') & (c <= 'z')) ||
             ((c >= 182) & (c <= 226)) ||
            c == '\r' ||
            c == ' ' ||
            c == '!' ||
            c == '\"' ||
            c == '#' ||
            c == '%' ||
            c == '&' ||
            c == '(' ||
            c == ')' ||
            c == '/' ||
            c == '§' ||
            c == 'ä' ||
            c == 'ö' ||
            c == 'ü'
        );
    }

    #endregion
}
