/*
 * Converts between DateTime and the fixed ISO-style text used in database queries, always with the
 * invariant culture, and formats Guids in braced form.
 */
using System;
using System.Globalization;

namespace drametro.scheduler.desktop
{
    internal class DBFormat
    {
        private const string DEFAULT_DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private const string DEFAULT_SHORT_DATE_FORMAT = "yyyy-MM-dd";
        private static readonly string[] DATE_TIME_FORMATS = new string[2] { DEFAULT_DATE_TIME_FORMAT,
                                                                          "yyyy-MM-dd HH:mm:ss.FFFFFFF"  };

        public static string ConvertDateTimeToISO8601String(DateTime value)
        {
            return value.ToString(DEFAULT_DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns DateTime.MinValue for null, for text whose separators are not at the expected
        /// positions, and for any text that TryParseExact rejects.
        /// </summary>
        public static DateTime ConvertISO8601StringToDateTime(string value)
        {
            DateTime result = DateTime.MinValue;
            if (value != null)
            {
                value = value.Trim();
                // A value of 19 characters or more must have '-' at positions 4 and 7 and ':' at
                // 13 and 16, as in yyyy-MM-dd HH:mm:ss. It may also carry up to seven fraction
                // digits.
                if (value.Length >= DEFAULT_DATE_TIME_FORMAT.Length)
                {
                    if (value[4] == '-' && value[7] == '-' && value[13] == ':' && value[16] == ':')
                    {
                        DateTime.TryParseExact(value, DATE_TIME_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
                    }
                }
                else if (value.Length == DEFAULT_SHORT_DATE_FORMAT.Length)
                {
                    // A value of exactly 10 characters is accepted only as a bare date and parses
                    // to midnight of that day.
                    if (value[4] == '-' && value[7] == '-')
                    {
                        DateTime.TryParseExact(value, DEFAULT_SHORT_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
                    }
                }
            }
            return result;
        }
        public static string ConvertGuidToString(Guid value)
        {
            // The "B" format puts the hyphenated 32 hex digits inside braces.
            return value.ToString("B");
        }
    }
}
