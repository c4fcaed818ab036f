using System;
using System.Globalization;

namespace drametro.helper.rob
{
    /// <summary>
    /// Stored in the round-trip format ("o"), so Kind and ticks come back unchanged.
    /// </summary>
    public abstract class ROBDateTimeValue : RepositoryOptionBagBase
    {
        public virtual DateTime GetValue(DateTime defaultValue = default(DateTime))
        {
            DateTime value;
            return DateTime.TryParse(GetSetting(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value) ? value : defaultValue;
        }

        public virtual void SetValue(DateTime value)
        {
            SetSetting(value.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
