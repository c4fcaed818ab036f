using System.Globalization;

namespace drametro.helper.rob
{
    public abstract class ROBIntegerValue : RepositoryOptionBagBase
    {
        /// <summary>
        /// The stored number, or defaultValue when none (or no number) is stored.
        /// </summary>
        public virtual int GetValue(int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetSetting(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public virtual void SetValue(int value)
        {
            SetSetting(value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
