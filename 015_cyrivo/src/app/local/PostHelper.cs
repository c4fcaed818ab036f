/*
 * Holds postal code rules keyed by ISO alpha-3 country codes and gives access to per-country
 * SQLite postcode lists through ExternListData. Lists are named Post_<code>.sqlite in the loader's
 * folder, and EnsureDataSourceExists copies a blank template there when one is missing. Lookups
 * and inserts put the postal code in column 1 and the place name in column 2, leaving the other
 * entries empty so SelectDataRows filters on those two only.
 */
using cyrivo.app.list;
using cyrivo.fso;
using cyrivo.helper;

namespace cyrivo.app.local {
  public static class PostHelper {

    #region Shared Members

    public static int MaxPLZLength = 10;

    /// <summary>
    /// Unknown codes, and NLD and GBR, get MaxPLZLength; for example "DEU" gives 5 and "CHE" gives
    /// 4.
    /// </summary>
    public static int GetPLZLengthByISOA3( string isoA3 ) {

      switch ( isoA3 ) {
        case "AUT": return 4;
        case "DEU": return 5;
        case "CHE": return 4; case "LIE": return 4;
        case "ITA": return 5; case "FRA": return 5; case "SWE": return 5;
        case "DNK": return 4; case "NLD": return MaxPLZLength; case "GBR": return MaxPLZLength; case "HUN": return 4;
        case "TUR": return 5; case "SVN": return 4; 
        default: return MaxPLZLength;
      }; 
    }
    public static bool GetPLZIsAlfaNumeric( string isoA3 ) {
      return String.Among(isoA3, new[] 
        { "ARG", "BMU", "BRN", "CAN", "JAM", "MLT", "NLD", "GBR", "VEN", "USA" });
    }
    public static bool GetPLZIsConst( string isoA3 ) {
      return String.Among(isoA3, new[] 
        { "AUT", "DEU", "CHE", "LIE", "ITA", "FRA", "SWE", "HUN", "SVN" });
    }

    public static string GetPostDSFileName( string isoA3 ) {
      return $"Post_{isoA3}.sqlite";  
    }

    /// <summary>
    /// Returns true if the pair of PLZ and place name is not yet in the list
    /// </summary>
    public static bool GetPLZIsNew(string isoA3, string plz, string postOrtName) {
      var isoDB = ExternListData.Loader[GetPostDSFileName(isoA3)];
      if (isoDB.State == ExternDataTableState.Filled) { 
        var plzPlaceName = new object[isoDB.Columns.Length];
        plzPlaceName[1] = plz;
        plzPlaceName[2] =  postOrtName;
        // The pair counts as new when the found ID converts to 0; IDs are seeded from 1, so a real
        // match never yields 0. An unfilled list always gives false.
        bool plzPlaceNamePairUnique = Numeric.SafeConvertToInt32(isoDB.SelectID(plzPlaceName)) == 0;
        if (plzPlaceNamePairUnique) {return true;}
      }
      return false; //Default
    }
    
    public static object[] InsertNewPLZ(string isoA3, string plz, string postOrtName) {
      var isoDB = ExternListData.Loader[GetPostDSFileName(isoA3)];
      if (isoDB.State == ExternDataTableState.Filled) { 
        var plzPlaceName = new object[isoDB.Columns.Length];
        plzPlaceName[1] = plz;
        plzPlaceName[2] =  postOrtName;
        try {
          // Insert writes the row, then SelectID reads back the ID of the matching cached row; any
          // exception makes the result null.
          isoDB.Insert(plzPlaceName);
          plzPlaceName[0] = isoDB.SelectID(plzPlaceName);
        } catch (System.Exception) { plzPlaceName = null;}
        return plzPlaceName;  
      } else {return null;}
      
    }

    public static void EnsureDataSourceExists(string isoA3) {
      string fileName = GetPostDSFileName(isoA3);
      // Blank template copied under the country's name when that list does not exist yet.
      string leereDS = "Post_XXX.sqlite";
      File isoFile = ExternListData.Loader.Folder.File(fileName);
      if (!isoFile.Exists) {
        ExternListData.Loader.Folder.File(leereDS).Copy(isoFile); //if targetFile not exists
      }
    }
    #endregion
  }
}
