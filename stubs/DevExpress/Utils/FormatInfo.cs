// Stand-in for DevExpress (not served by any registry): how a value is shown: a .NET format string for a kind of value.
using System;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";

        public FormatType FormatType { get; set; }

        /// <summary> The value's text in the format; null gives "". </summary>
        public string GetDisplayText(object value)
        {
            if (value == null) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable formattable)
                return formattable.ToString(FormatString, null);
            return value.ToString();
        }
    }
}
