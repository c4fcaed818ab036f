// Part of the stand-in for DevExpress XPO and criteria (not served by any registry): reading criteria text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Recursive-descent reader for the criteria text that CriteriaOperator.ToString writes and the
    /// callers type: [Prop] or Prop.Path, 'text', numbers, #date#, {guid}, ? parameters, True/False/null,
    /// = == &lt;&gt; != &lt; &gt; &lt;= &gt;=, Like, Is [Not] Null, And/&amp;&amp;, Or/||, Not/!, and function calls
    /// such as IsNull(X) or Like(X, '%a%').
    /// </summary>
    internal class CriteriaParser
    {
        readonly string _Text;
        readonly object[] _Parameters;
        int _Pos;
        int _NextParameter;

        CriteriaParser(string text, object[] parameters)
        {
            _Text = text;
            _Parameters = parameters ?? new object[0];
        }

        internal static CriteriaOperator Parse(string text, object[] parameters)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            CriteriaParser parser = new CriteriaParser(text, parameters);
            CriteriaOperator result = parser.pOr();
            parser.pSkipBlanks();
            if (parser._Pos < text.Length) throw parser.pError("unexpected text");
            return result;
        }

        CriteriaOperator pOr()
        {
            List<CriteriaOperator> list = new List<CriteriaOperator> { pAnd() };
            while (pKeyword("Or") || pSymbol("||")) list.Add(pAnd());
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.Or, list);
        }

        CriteriaOperator pAnd()
        {
            List<CriteriaOperator> list = new List<CriteriaOperator> { pNot() };
            while (pKeyword("And") || pSymbol("&&")) list.Add(pNot());
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.And, list);
        }

        CriteriaOperator pNot()
        {
            if (pKeyword("Not") || (pPeek("!") && !pPeek("!=") && pSymbol("!")))
                return new UnaryOperator(UnaryOperatorType.Not, pNot());
            return pComparison();
        }

        /// <summary>
        /// No In, Between or arithmetic here, though the DevExpress criteria language reads them.
        /// </summary>
        CriteriaOperator pComparison()
        {
            CriteriaOperator left = pPrimary();
            string[] symbols = { "==", "<>", "!=", "<=", ">=", "=", "<", ">" };
            BinaryOperatorType[] types = { BinaryOperatorType.Equal, BinaryOperatorType.NotEqual, BinaryOperatorType.NotEqual, BinaryOperatorType.LessOrEqual,
                                           BinaryOperatorType.GreaterOrEqual, BinaryOperatorType.Equal, BinaryOperatorType.Less, BinaryOperatorType.Greater };
            for (int i = 0; i < symbols.Length; i++)
                if (pSymbol(symbols[i])) return new BinaryOperator(left, pPrimary(), types[i]);
            if (pKeyword("Is"))
            {
                bool not = pKeyword("Not");
                if (!pKeyword("Null")) throw pError("Null expected");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            bool negate = pKeyword("Not");
            if (pKeyword("Like"))
            {
                CriteriaOperator like = new FunctionOperator("Like", left, pPrimary());
                return negate ? new UnaryOperator(UnaryOperatorType.Not, like) : like;
            }
            if (negate) throw pError("Like expected");
            return left;
        }

        CriteriaOperator pPrimary()
        {
            pSkipBlanks();
            if (_Pos >= _Text.Length) throw pError("operand expected");
            char c = _Text[_Pos];
            if (c == '(')
            {
                _Pos++;
                CriteriaOperator inner = pOr();
                pExpect(")");
                return inner;
            }
            if (c == '?')
            {
                _Pos++;
                if (_NextParameter >= _Parameters.Length) throw pError("missing parameter value");
                return new OperandValue(_Parameters[_NextParameter++]);
            }
            if (c == '[')
            {
                int end = _Text.IndexOf(']', _Pos);
                if (end < 0) throw pError("] expected");
                string name = _Text.Substring(_Pos + 1, end - _Pos - 1);
                _Pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '\'') return new OperandValue(pString());
            if (c == '#') return new OperandValue(DateTime.Parse(pUntil('#'), CultureInfo.InvariantCulture));
            if (c == '{') return new OperandValue(new Guid(pUntil('}')));
            if (char.IsDigit(c) || c == '.' || c == '-') return new OperandValue(pNumber());
            if (char.IsLetter(c) || c == '_')
            {
                int start = _Pos;
                while (_Pos < _Text.Length && (char.IsLetterOrDigit(_Text[_Pos]) || _Text[_Pos] == '_' || _Text[_Pos] == '.')) _Pos++;
                string name = _Text.Substring(start, _Pos - start);
                if (pSymbol("("))
                {
                    List<CriteriaOperator> args = pArguments();
                    if (string.Equals(name, "IsNull", StringComparison.OrdinalIgnoreCase) && args.Count == 1)
                        return new UnaryOperator(UnaryOperatorType.IsNull, args[0]);
                    return new FunctionOperator(name, args.ToArray());
                }
                switch (name.ToLowerInvariant())
                {
                    case "true": return new OperandValue(true);
                    case "false": return new OperandValue(false);
                    case "null": return new OperandValue(null);
                }
                return new OperandProperty(name);
            }
            throw pError("unexpected character '" + c + "'");
        }

        /// <summary>Comma-separated operands up to the closing parenthesis (the opening one is read).</summary>
        List<CriteriaOperator> pArguments()
        {
            List<CriteriaOperator> args = new List<CriteriaOperator>();
            if (pSymbol(")")) return args;
            do args.Add(pOr()); while (pSymbol(","));
            pExpect(")");
            return args;
        }

        string pString()
        {
            StringBuilder sb = new StringBuilder();
            _Pos++;
            while (true)
            {
                if (_Pos >= _Text.Length) throw pError("unterminated string");
                char c = _Text[_Pos++];
                if (c == '\'')
                {
                    if (_Pos < _Text.Length && _Text[_Pos] == '\'') { sb.Append('\''); _Pos++; }
                    else return sb.ToString();
                }
                else sb.Append(c);
            }
        }

        string pUntil(char close)
        {
            int end = _Text.IndexOf(close, _Pos + 1);
            if (end < 0) throw pError(close + " expected");
            string inner = _Text.Substring(_Pos + 1, end - _Pos - 1);
            _Pos = end + 1;
            return inner;
        }

        object pNumber()
        {
            int start = _Pos;
            if (_Text[_Pos] == '-') _Pos++;
            while (_Pos < _Text.Length && (char.IsDigit(_Text[_Pos]) || _Text[_Pos] == '.')) _Pos++;
            string digits = _Text.Substring(start, _Pos - start);
            char suffix = _Pos < _Text.Length ? char.ToLowerInvariant(_Text[_Pos]) : ' ';
            CultureInfo ic = CultureInfo.InvariantCulture;
            switch (suffix)
            {
                case 'l': _Pos++; return long.Parse(digits, ic);
                case 'm': _Pos++; return decimal.Parse(digits, ic);
                case 'f': _Pos++; return float.Parse(digits, ic);
                case 'd': _Pos++; return double.Parse(digits, ic);
            }
            if (digits.Contains(".")) return double.Parse(digits, ic);
            long value = long.Parse(digits, ic);
            return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
        }

        void pSkipBlanks()
        {
            while (_Pos < _Text.Length && char.IsWhiteSpace(_Text[_Pos])) _Pos++;
        }

        bool pPeek(string symbol)
        {
            pSkipBlanks();
            return string.CompareOrdinal(_Text, _Pos, symbol, 0, symbol.Length) == 0;
        }

        bool pSymbol(string symbol)
        {
            if (!pPeek(symbol)) return false;
            _Pos += symbol.Length;
            return true;
        }

        bool pKeyword(string word)
        {
            pSkipBlanks();
            int end = _Pos + word.Length;
            if (end > _Text.Length || string.Compare(_Text, _Pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (end < _Text.Length && (char.IsLetterOrDigit(_Text[end]) || _Text[end] == '_')) return false;
            _Pos = end;
            return true;
        }

        void pExpect(string symbol)
        {
            if (!pSymbol(symbol)) throw pError("'" + symbol + "' expected");
        }

        CriteriaParserException pError(string message)
        {
            return new CriteriaParserException("Criteria '" + _Text + "' at " + _Pos + ": " + message);
        }
    }

    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
    }
}
