using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Die Umwandlungen aus drametro.helper.Numeric in der Schreibweise, in der die Terminliste sie aufruft (obj.X()).
    /// </summary>
    internal static class NumericExtensions
    {
        public static int SafeConvertToInt32(this object arg)
        {
            return Numeric.SafeConvertToInt32(arg);
        }

        public static bool CanConvertToInteger(this object number)
        {
            return Numeric.CanConvertToInteger(number);
        }
    }
}
