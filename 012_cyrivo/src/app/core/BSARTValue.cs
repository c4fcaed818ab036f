/*
 * Wraps a pair of integer codes as a value object whose equality and hash depend on both codes,
 * with display text looked up through BSARTList.GetScheinName and a fixed fallback text when
 * either code is zero.
 */
using DevExpress.Data.Filtering;

using cyrivo.fso;
using cyrivo.helper;

namespace cyrivo.app.core
{
    public class BSARTValue
    {
        protected BSARTValue() { }
        /// <summary>
        /// A null argument leaves that property at its default 0, so IsEmpty becomes true; for
        /// example (5, null) gives BSART 5, GRUVU 0 and an empty value.
        /// </summary>
        protected internal BSARTValue(int? bsart, int? gruvu)
        {
            if (bsart.HasValue) BSART = bsart.Value;
            if (gruvu.HasValue) GRUVU = gruvu.Value;
        }

        public int BSART { get; private set; }
        public int GRUVU { get; private set; }
        public string Bezeichnung { get { return BSARTList.GetScheinName(BSART, GRUVU); } }
        public bool IsEmpty { get { return BSART == 0 || GRUVU == 0; } }

        #region override Equals, GetHashCode
        public override bool Equals(object obj)
        {
            return Equals(obj as BSARTValue);
        }

        public bool Equals(BSARTValue obj)
        {
            if (obj == null) return false;
            return obj.BSART == BSART && obj.GRUVU == GRUVU;
        }

        public override int GetHashCode()
        {
            // All empty values hash to 17 whatever their nonzero code is, which still agrees with
            // Equals because equal values share both codes.
            int hash = 17;
            if (!IsEmpty)
            {
                hash = hash * 29 + BSART.GetHashCode();
                hash = hash * 29 + GRUVU.GetHashCode();
            }
            return hash;
        }

        public override string ToString()
        {
            if (!IsEmpty) return Bezeichnung;
            else return "Fehlerfall / Java";
        }
        #endregion
    }
}
