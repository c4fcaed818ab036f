using System.Globalization;
using System.Linq;

namespace drametro.helper.rob
{
    /// <summary>
    /// Stored as the numbers joined by ";".
    /// </summary>
    public abstract class ROBIntArray : RepositoryOptionBagBase
    {
        /// <summary>
        /// Never null: nothing stored gives an empty array. Setting null or an empty array deletes
        /// the setting.
        /// </summary>
        public int[] IntArray
        {
            get
            {
                string text = GetSetting();
                return string.IsNullOrEmpty(text) ? new int[0] : text.Split(';').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }
            set
            {
                SetSetting(value == null ? null : string.Join(";", value.Select(i => i.ToString(CultureInfo.InvariantCulture))));
            }
        }
    }
}
