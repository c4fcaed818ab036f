// Stand-in for the Jet SQL functions of MS Access (not available here) that SQLite lacks, bound to each
// connection of the Access stand-in. Dates are compared as the sortable text the provider stores.
using System;
using System.Data.SQLite;
using System.Globalization;

namespace AccessOleDb
{
    static class JetFunctions
    {
        internal static void BindTo(SQLiteConnection connection)
        {
            connection.BindFunction(new SQLiteFunctionAttribute("DateSerial", 3, FunctionType.Scalar), new DateSerial());
        }

        /// <summary>
        /// DateSerial(year, month, day): months and days beyond their range carry over, as in Jet
        /// (DateSerial(2024, 13, 0) is 31 Dec 2024).
        /// </summary>
        sealed class DateSerial : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (Array.Exists(args, a => a == null || a is DBNull)) return DBNull.Value;
                CultureInfo ic = CultureInfo.InvariantCulture;
                DateTime date = new DateTime(Convert.ToInt32(args[0], ic), 1, 1).AddMonths(Convert.ToInt32(args[1], ic) - 1).AddDays(Convert.ToInt32(args[2], ic) - 1);
                return date.ToString("yyyy-MM-dd HH:mm:ss", ic);
            }
        }
    }
}
