/*
 * Holds an assessment item's value table, an ordered list of value/label pairs with int or decimal
 * values, plus three validators for such tables. AddNextValue proposes one above the current
 * maximum. Clone rebuilds the pairs into a new list of the same value type, and ToString hands the
 * table to PunkteWerteParser. Each validator passes at once unless the item's category has IsRange
 * set. Otherwise they require a non-empty table, non-blank labels and no duplicate values, and on
 * failure they set ErrorText and an InValid severity.
 */
using DevExpress.Xpo;
using System;
using System.Collections;
using System.Collections.Generic;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.xpo;
using String = cyrivo.helper.String;

namespace cyrivo.app.core
{
    public class AssmItemValueRange<TValue> : EventedList<AssmItemValueRangePair<TValue>>, IAssmItemValueRange where TValue : IComparable, IConvertible
    {
        public AssmItemValueRange() : base() { }

        public void AddNextValue()
        {
            AddNextValue(pGetNextValue(), "Beschriftung");
        }

        private IConvertible pGetNextValue()
        {
            // An empty table starts at 0, boxed as int or decimal to match ValueType.
            if (Count == 0) return ValueType == typeof(int) ? (IConvertible)0 : (IConvertible)decimal.Zero;

            // Scans with CompareTo for the largest value, so the table need not be sorted.
            IComparable maxValue = this[0].Value;
            for (int i = 1; i < Count; i++)
            {
                if (this[i].Value.CompareTo(maxValue) > 0) maxValue = this[i].Value;
            }

            // One above the maximum: values 1, 5, 3 give 6, and decimal values 0.5 and 2.5 give
            // 3.5. Any ValueType other than int takes the decimal branch.
            if (ValueType == typeof(int)) return (IConvertible)(Convert.ToInt32(maxValue) + 1);
            else return (IConvertible)(Convert.ToDecimal(maxValue) + 1);
        }

        public void AddNextValue(object value, string beschriftung)
        {
            // The cast unboxes value to TValue, so it must already be of exactly that type;
            // pGetNextValue boxes its result to match ValueType.
            Add(new AssmItemValueRangePair<TValue>((TValue)value, beschriftung));
        }

        #region IAssmItemValueRange-Members

        /// <summary>
        /// Taken from the type argument, not from the stored pairs.
        /// </summary>
        public System.Type ValueType { get { return typeof(TValue); } }

        public string DisplayMember { get { return "DisplayText"; } }

        #endregion

        #region IEquatable

        public override bool Equals(object obj) { return Equals(obj as IAssmItemValueRange); }

        public bool Equals(IAssmItemValueRange obj)
        {
            if (obj == null) return false;
            return Numeric.Equality(this, obj);
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        #endregion

        #region IClonable

        public override string ToString()
        {
            return PunkteWerteParser.WriteValueRangeConfiguration(this);
        }

        public object Clone()
        {
            // Each pair is recreated with the same value and label, so the clone shares no pair
            // objects with this list.
            if (ValueType == typeof(int)) return pCloneInt();
            else return pCloneDec();
        }

        private object pCloneInt()
        {
            AssmItemValueRange<int> clone = new AssmItemValueRange<int>();
            foreach (IAssmItemValueRangePair p in this)
            {
                clone.Add(new AssmItemValueRangePair<int>((int)p.Value, p.Beschriftung));
            }
            return clone;
        }

        private object pCloneDec()
        {
            AssmItemValueRange<decimal> clone = new AssmItemValueRange<decimal>();
            foreach (IAssmItemValueRangePair p in this)
            {
                clone.Add(new AssmItemValueRangePair<decimal>((decimal)p.Value, p.Beschriftung));
            }
            return clone;
        }

        #endregion
    }


    internal class CYRIVOValidationAssmItemValueRange : CYRIVOValidationBase
    {
        public CYRIVOValidationAssmItemValueRange(CYRIVOObject validable) : base(validable) { }

        public override bool Validate()
        {
            AssessmentItem assessItem = (AssessmentItem)Validable;

            // Only range categories need a value table; every other category passes.
            if (!assessItem.AssessmentItemKtg.IsRange) return true;

            ICollection valuerange = assessItem.ValueRange;

            // A null table and an empty one fail alike.
            if (valuerange == null || valuerange.Count == 0)
            {
                ErrorText = "Wenn die Messart „Punkte“ ist, muss eine Wertetabelle angegeben werden.";
                Severity = xpo.validation.ValidationSeverity.InValid;
                return false;
            }
            return true;
        }
    }

    internal class CYRIVOValidationAssmItemValueRangeBeschriftung : CYRIVOValidationBase
    {
        public CYRIVOValidationAssmItemValueRangeBeschriftung(CYRIVOObject validable) : base(validable) { }

        public override bool Validate()
        {
            AssessmentItem assessItem = (AssessmentItem)Validable;

            if (!assessItem.AssessmentItemKtg.IsRange) return true;

            ICollection valuerange = assessItem.ValueRange;

            // A missing table is left to the non-empty check and passes here.
            if (valuerange == null) return true;

            foreach (IAssmItemValueRangePair p in valuerange)
            {
                // After String.IfNull and Trim, a label of whitespace only also counts as empty.
                if (String.IfNull(p.Beschriftung).Trim() == "")
                {
                    ErrorText = "Die Werte-Beschriftung darf nicht leer sein.";
                    Severity = xpo.validation.ValidationSeverity.InValid;
                    return false; 
                }
            }
            return true;
        }
    }

    internal class CYRIVOValidationAssmItemValueRangeDistinctValue : CYRIVOValidationBase
    {
        public CYRIVOValidationAssmItemValueRangeDistinctValue(CYRIVOObject validable) : base(validable) { }

        public override bool Validate()
        {
            AssessmentItem assessItem = (AssessmentItem)Validable;

            if (!assessItem.AssessmentItemKtg.IsRange) return true;

            ICollection valuerange = assessItem.ValueRange;

            if (valuerange == null) return true;

            // Pairwise comparison, O(n²); a pair is skipped against itself by reference, then any
            // equal value among the others fails.
            foreach (IAssmItemValueRangePair p in valuerange)
            {
                foreach (IAssmItemValueRangePair q in valuerange)
                {
                    if (object.ReferenceEquals(p, q)) continue;
                    // Values compare with CompareTo, so for decimals 1.0 and 1.00 count as
                    // duplicates.
                    if (p.Value.CompareTo(q.Value) == 0)
                    {
                        ErrorText = "Es dürfen keine doppelten Werte vorkommen.";
                        Severity = xpo.validation.ValidationSeverity.InValid;
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
