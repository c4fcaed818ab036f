/*
 * Maps between cultures and regions in both directions through culture names: a specific culture
 * yields its region, and a region yields the specific cultures whose names resolve to the same
 * two-letter region code.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace drametro.localization
{
    public static class CultureInfoHelper
    {
        public static RegionInfo GetRegionByCulture(CultureInfo cultureInfo)
        {
            // The invariant culture has an empty name and neutral cultures such as "en" name no
            // country, so RegionInfo cannot be built from them and null is returned instead.
            if (cultureInfo.Name.Length == 0 || cultureInfo.IsNeutralCulture)
            {
                return null;
            }

            return new RegionInfo(cultureInfo.Name);
        }
     
        public static IEnumerable<CultureInfo> GetCulturesByRegion(RegionInfo regionInfo)
        {
            // The same filter guards the RegionInfo call here; a region with code DE would match
            // "de-DE" but not neutral "de".
            return from cultureInfo in CultureInfo.GetCultures(CultureTypes.AllCultures)
                   where cultureInfo.Name.Length > 0 && !cultureInfo.IsNeutralCulture && new RegionInfo(cultureInfo.Name).TwoLetterISORegionName == regionInfo.TwoLetterISORegionName
                   select cultureInfo;
        }
    }
}
