/*
 * Supplies German and renamed texts for DevExpress bar UI and fills DevExpress image collections
 * from shared 16×16 and 32×32 resource images. CYRIVOBarLocalizer rewrites the skin gallery text
 * by string replacement, replaces two other strings outright and leaves the rest to the base
 * localizer. The loaders add images either for a given list of names or for every key in the
 * shared collection, skipping names already in the target collection. All loading happens in the
 * constructors.
 */
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Localization;
using System.Collections.Generic;
using System.Drawing;
namespace cyrivo.app.local {

  #region CYRIVOBarLocalizer
  public class CYRIVOBarLocalizer : BarLocalizer {
    public override string GetLocalizedString( BarString id ) {
      switch ( id ) {
        // Replacements run in order, so "|DevExpress Style|" is renamed before the general
        // "DevExpress " prefix is removed; in the reverse order the first replacement would no
        // longer match.
        case BarString.SkinGallery: return base.GetLocalizedString(id).Replace("|DevExpress Style|", "|Standard Style|").Replace("DevExpress ", "").Replace("Visual Studio 2010", "Technic") .Replace("|Xmas (Blue)|", "|Winter|").Replace("|Springtime|", "|Frühling|").Replace("|Summer|", "|Sommer|").Replace("|Pumpkin|", "|Halloween|").Replace("|Valentine|", "|Valentinstag|") ;
        case BarString.FormStateDockStatusDocking: return "Skins im Jahreslauf, diverse ..";
        case BarString.SkinPage: return "NORDWIND PRAXIS Skins";
        default: return base.GetLocalizedString(id); 
      };
    }
  }
  #endregion

  #region ImageListLoader

  /// <summary>
  /// Does all its work in the constructor; Dispose only drops the reference to the target
  /// collection.
  /// </summary>
  public sealed class ImageListLoader16x16 : System.IDisposable {
    DevExpress.Utils.ImageCollection _ImageCollectionToLoad;

    public ImageListLoader16x16(IList<string> imageNames, DevExpress.Utils.ImageCollection imageCollectionToLoad) {
      _ImageCollectionToLoad = imageCollectionToLoad;
      pFillILfromRessource(imageNames);
    }
    public ImageListLoader16x16( DevExpress.Utils.ImageCollection imageCollectionToLoad) {
      _ImageCollectionToLoad = imageCollectionToLoad;
      pFillILfromRessource();
    }

    private void pFillILfromRessource() {
      foreach (string imageName in Resources.Shared.Images16x16.ImageCollection16x16.Images.Keys) {
        pAddImageToCollection(_ImageCollectionToLoad, imageName);
      }
    }

    void pFillILfromRessource( IList<string> imageNames ) {
      foreach (var imageName in imageNames) {
        pAddImageToCollection(_ImageCollectionToLoad, imageName);
      }
    }

    /// <summary>
    /// Skips names already present, so loading twice adds no duplicates, and skips names for which
    /// the shared resources return no image.
    /// </summary>
    private void pAddImageToCollection(DevExpress.Utils.ImageCollection imageCollectionToLoad, string imageName) {
      if (imageCollectionToLoad.Images.Keys.Contains(imageName)) { return; }
      Image img = Resources.Shared.Images16x16[imageName];
      if (img != null) { imageCollectionToLoad.AddImage(img, imageName); }
    }
    public void Dispose() { _ImageCollectionToLoad = null; }
  }

  public class ImageListLoader32x32 {
    DevExpress.Utils.ImageCollection _ImageCollectionToLoad;
    public ImageListLoader32x32(IList<string> imageNames, DevExpress.Utils.ImageCollection imageCollectionToLoad) {
      _ImageCollectionToLoad = imageCollectionToLoad;
      pFillILfromRessource(imageNames);
    }

    public ImageListLoader32x32( DevExpress.Utils.ImageCollection imageCollectionToLoad) {
      _ImageCollectionToLoad = imageCollectionToLoad;
      pFillILfromRessource();
    }
    /// <summary>
    /// Takes names from the shared collection's own keys, so the lookup is not checked for null
    /// here, unlike the name-list overload below.
    /// </summary>
    private void pFillILfromRessource() {
      foreach (string imageName in Resources.Shared.Images32x32.ImageCollection32x32.Images.Keys) {
        if (!_ImageCollectionToLoad.Images.Keys.Contains(imageName)) {
          _ImageCollectionToLoad.AddImage(Resources.Shared.Images32x32[imageName], imageName);
        }
      }
    }

    void pFillILfromRessource( IList<string> imageNames ) {
      foreach (string imageName in imageNames) {
        if (!_ImageCollectionToLoad.Images.Keys.Contains(imageName)) {
          Image img = Resources.Shared.Images32x32[imageName];
          if (img != null) { _ImageCollectionToLoad.AddImage(img, imageName); }
        }
      }
    }

  }
  #endregion
}
