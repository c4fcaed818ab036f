// Part of the stand-in for DevExpress XPO and criteria (not served by any registry): the criteria tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// This stub has only the six comparisons. DevExpress's BinaryOperatorType also has arithmetic
    /// and bitwise operators, so criteria that use them can be neither built nor evaluated here.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual }
    public enum GroupOperatorType { And, Or }
    /// <summary>
    /// DevExpress's UnaryOperatorType also has BitwiseNot, Plus and Minus ahead of Not and IsNull,
    /// so these members' numeric values differ from the library's.
    /// </summary>
    public enum UnaryOperatorType { Not, IsNull }

    /// <summary>
    /// A filter expression: built in code or parsed from text, written back as text, and evaluated
    /// against objects through a name resolver.
    /// </summary>
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return CriteriaParser.Parse(criteria, parameters);
        }

        public static CriteriaOperator And(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) { return GroupOperator.Combine(GroupOperatorType.And, operands); }
        public static CriteriaOperator Or(params CriteriaOperator[] operands) { return GroupOperator.Combine(GroupOperatorType.Or, operands); }

        public static string ToString(CriteriaOperator criteria)
        {
            return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is CriteriaOperator other && other.GetType() == GetType() && other.ToString() == ToString();
        }

        public override int GetHashCode() { return ToString().GetHashCode(); }

        /// <summary>Value of the expression; resolve gives the value of a property path.</summary>
        internal abstract object Evaluate(Func<string, object> resolve, bool caseSensitive);

        /// <summary>Text as an operand of a group or an operator: groups get parentheses.</summary>
        internal virtual string ToOperandString() { return ToString(); }

        /// <summary>True when the expression is true for the values resolve gives.</summary>
        internal bool Fit(Func<string, object> resolve, bool caseSensitive)
        {
            return CriteriaEvaluator.IsTrue(Evaluate(resolve, caseSensitive));
        }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override string ToString() { return "[" + PropertyName + "]"; }
        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive) { return resolve(PropertyName); }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() { return CriteriaEvaluator.FormatValue(Value); }
        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive) { return Value; }
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand) : this(leftOperand, rightOperand, BinaryOperatorType.Equal) { }
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), value as CriteriaOperator ?? new OperandValue(value), type) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        static readonly string[] _Symbols = { "=", "<>", ">", "<", "<=", ">=" };

        public override string ToString()
        {
            return LeftOperand.ToOperandString() + " " + _Symbols[(int)OperatorType] + " " + RightOperand.ToOperandString();
        }

        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive)
        {
            object left = LeftOperand.Evaluate(resolve, caseSensitive);
            object right = RightOperand.Evaluate(resolve, caseSensitive);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return CriteriaEvaluator.AreEqual(left, right, caseSensitive);
                case BinaryOperatorType.NotEqual: return !CriteriaEvaluator.AreEqual(left, right, caseSensitive);
            }
            int? cmp = CriteriaEvaluator.Compare(left, right, caseSensitive);
            if (cmp == null) return false;
            switch (OperatorType)
            {
                case BinaryOperatorType.Greater: return cmp > 0;
                case BinaryOperatorType.Less: return cmp < 0;
                case BinaryOperatorType.LessOrEqual: return cmp <= 0;
                default: return cmp >= 0;
            }
        }
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }

        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }

        public override string ToString()
        {
            return OperatorType == UnaryOperatorType.Not ? "Not " + Operand.ToOperandString() : Operand.ToOperandString() + " Is Null";
        }

        internal override string ToOperandString() { return "(" + ToString() + ")"; }

        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive)
        {
            object value = Operand.Evaluate(resolve, caseSensitive);
            return OperatorType == UnaryOperatorType.Not ? !CriteriaEvaluator.IsTrue(value) : CriteriaEvaluator.Normalize(value) == null;
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        readonly List<CriteriaOperator> _Operands = new List<CriteriaOperator>();

        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            _Operands.AddRange(operands.Where(o => !ReferenceEquals(o, null)));
        }

        public GroupOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get { return _Operands; } }

        /// <summary>Joins the non-null operands; null for none, the operand itself for one.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            return Combine(type, (IEnumerable<CriteriaOperator>)operands);
        }

        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            List<CriteriaOperator> list = (operands ?? Enumerable.Empty<CriteriaOperator>()).Where(o => !ReferenceEquals(o, null)).ToList();
            if (list.Count == 0) return null;
            if (list.Count == 1) return list[0];
            return new GroupOperator(type, list);
        }

        public override string ToString()
        {
            return string.Join(OperatorType == GroupOperatorType.And ? " And " : " Or ", _Operands.Select(o => o.ToOperandString()));
        }

        internal override string ToOperandString() { return _Operands.Count > 1 ? "(" + ToString() + ")" : ToString(); }

        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive)
        {
            if (OperatorType == GroupOperatorType.And)
                return _Operands.All(o => o.Fit(resolve, caseSensitive));
            return _Operands.Count == 0 || _Operands.Any(o => o.Fit(resolve, caseSensitive));
        }
    }

    /// <summary>A call of a custom function; "Like" is the one the callers use (SQL pattern with % and _).</summary>
    public class FunctionOperator : CriteriaOperator
    {
        readonly List<CriteriaOperator> _Operands = new List<CriteriaOperator>();

        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
        {
            _Operands.Add(new OperandValue(customFunctionName));
            _Operands.AddRange(operands);
        }

        public override string ToString()
        {
            return ((OperandValue)_Operands[0]).Value + "(" + string.Join(", ", _Operands.Skip(1).Select(o => o.ToString())) + ")";
        }

        internal override object Evaluate(Func<string, object> resolve, bool caseSensitive)
        {
            string name = (string)((OperandValue)_Operands[0]).Value;
            // This stub evaluates only a three-operand Like, counting the name as the first
            // operand, and throws for any other function name. DevExpress evaluates its built-in
            // functions and any registered custom function.
            if (!string.Equals(name, "Like", StringComparison.OrdinalIgnoreCase) || _Operands.Count != 3)
                throw new InvalidOperationException("Unknown function '" + name + "'.");
            return CriteriaEvaluator.Like(_Operands[1].Evaluate(resolve, caseSensitive), _Operands[2].Evaluate(resolve, caseSensitive));
        }
    }
}
