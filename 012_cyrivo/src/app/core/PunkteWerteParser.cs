/*
 * Translates between an AssessmentItem's PunkteWerte text and an IAssmItemValueRange. The text
 * alternates values and labels separated by '|'. Reading chooses int or decimal pairs from the
 * item's kind and hooks each pair's Changed event to the owner. Writing stores the serialized
 * range back into the owner's PunkteWerte.
 */
using System.Linq;
using cyrivo.helper;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
    public class PunkteWerteParser
    {
        /// <summary>
        /// Snapshot of the owner's text taken at construction; reads do not see later changes on
        /// the owner.
        /// </summary>
        private string _PunkteWerte;
        private AssessmentItem _Owner;

        internal PunkteWerteParser(AssessmentItem owner)
        {
            _Owner = owner;
            _PunkteWerte = owner.PunkteWerte;
        }

        internal IAssmItemValueRange ValueRange
        {
            get {return pReadValueRangeConfiguration();}
            set { pWriteValueRangeConfiguration(value); }
        }


        private IAssmItemValueRange pReadValueRangeConfiguration()
        {
            _PunkteWerte = String.IfNull(_PunkteWerte);
            IAssmItemValueRange range;
            // The item's kind decides the number type: IsDecimal gives decimal pairs, every other
            // kind gives int pairs.
            if (_Owner.AssessmentItemKtg.IsDecimal)
                range = Parse<decimal>(_PunkteWerte);
            else
                range = Parse<int>(_PunkteWerte);

            // Every parsed pair reports its changes to the owner item.
            foreach (IAssmItemValueRangePair item in range)
                item.Changed += _Owner.ValueRangeChanged;

            return range;
        }

        public static IAssmItemValueRange Parse<T>(string punkteWerte)
        {
            // Example: "0|keine|10|stark" gives the pairs (0,"keine") and (10,"stark"). A trailing
            // odd field is dropped by the Length/2 loop, and an empty string yields no pairs.
            string[] data = punkteWerte.Split(new[]{'|'});
            
            if (typeof (T).Equals(typeof (int)))
            {
                var valueRange = new AssmItemValueRange<int>();
                for (int i = 0; i < data.Length / 2; i++)
                {
                    var pair = new AssmItemValueRangePair<int>(Numeric.SafeConvertToInt32(data[i * 2]), data[i * 2 + 1]);
                    valueRange.Add(pair);
                }
                return valueRange;
            }


            // Any T other than int is parsed as decimal.
            var valueRangeDec = new AssmItemValueRange<decimal>();
            for (int i = 0; i < data.Length / 2; i++)
            {
                var pair = new AssmItemValueRangePair<decimal>(Numeric.SafeConvertToDecimal(data[i * 2]), data[i * 2 + 1]);
                valueRangeDec.Add(pair);
            }
            return valueRangeDec;
        }

        private void pWriteValueRangeConfiguration(IAssmItemValueRange value)
        {
            _Owner.PunkteWerte = WriteValueRangeConfiguration(value);
        }

        public static string WriteValueRangeConfiguration(IAssmItemValueRange value)
        {
            var res = new JoinList<string>();
            foreach (IAssmItemValueRangePair pair in value)
            {
                res.Add(String.IfNull(pair.Value));
                // '|' in labels is replaced by '/', so a label cannot break the field layout.
                res.Add(pair.Beschriftung.Replace("|","/"));
            }
            return res.Join("|");
        }

        public override string ToString()
        {
            // Round-trips the snapshot text, normalizing it through a parse and a write.
            return WriteValueRangeConfiguration(pReadValueRangeConfiguration());
        }
    }
}
