using System;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using System.Collections.Generic;
using System.Drawing;
using drametro.helper;

namespace drametro.repository
{
    /// <summary> Helfer-Class zum Laden der Images eines bestimmten ImageCollections 
    /// <para> In dieser Klasse wird sichergestellt, dass jedes Image nur einmal aus dem Ressource-Stream geladen wird, wenn es mehrere Male im 
    ///  ImageCollection eingetragen werden soll. </para>
    /// </summary>
    public sealed class ImageListLoader
    {
        /// <summary> Konstruktor für den Fall, dass das gegebene ImageCollection ein SvgImageCollection ist. </summary>
        public ImageListLoader(SvgImageCollection imageCollectionToLoad, IList<string> imageNames)
        {
            // Takes images from the shared collection directly, so entries are the shared SvgImage
            // objects rather than copies.
            SvgImageCollection svgCol = Repository.Shared.Svg.SvgImageCollection;
            foreach (string imageName in imageNames)
                pAddImageToCollection(imageCollectionToLoad, svgCol, imageName);
        }

        /// <summary> Konstruktor für den Fall, dass das gegebene ImageCollection ein normale ImageCollection ist. </summary>
        public ImageListLoader(ImageCollection imageCollectionToLoad, Size? size = null)
        {
            // Adds every key in the shared collection; with no size given the image is rendered at
            // whatever size GetImage applies for null.
            Repository.SvgCollection svgCol = Repository.Shared.Svg;
            foreach (string imageName in svgCol.SvgImageCollection.Keys)
                pAddImageToCollection(imageCollectionToLoad, svgCol, imageName, size);
        }

        /// <summary> Konstruktor für den Fall, dass das gegebene ImageCollection ein normale ImageCollection ist. </summary>
        public ImageListLoader(ImageCollection imageCollectionToLoad, IList<string> imageNames, Size? size = null)
        {
            // Names missing from the shared collection are skipped without error, and repeated
            // names are added only once.
            foreach (string imageName in imageNames)
                pAddImageToCollection(imageCollectionToLoad, Repository.Shared.Svg, imageName, size);
        }

        /// <summary> Hilfsmethode, um mit der aktuellen Ressource-Collection alle Images die in die svgCollection soll
        /// <para> Durch das Prüfen ob das Images schon enthalten ist, wird sichergestellt, dass das Images im Stream aus der Ressource-Datei nur einmal geladen wird. </para>
        /// </summary>
        private void pAddImageToCollection(SvgImageCollection imageCollectionToLoad, SvgImageCollection resCollection, string imageName, Size? size = null)
        {
            // An existing key wins, so a name listed twice or already present keeps its first
            // image.
            if (imageCollectionToLoad.ContainsKey(imageName)) return;
            // Unknown names are ignored, so the target can end up with fewer images than names
            // given.
            if (!resCollection.ContainsKey(imageName)) return;
            imageCollectionToLoad.Add(resCollection[imageName]);
        }

        /// <summary> Hilfsmethode, um mit der aktuellen Ressource-Collection alle Images die in die svgCollection soll
        /// <para> Durch das Prüfen ob das Images schon enthalten ist, wird sichergestellt, dass das Images im Stream aus der Ressource-Datei nur einmal geladen wird. </para>
        /// </summary>
        private void pAddImageToCollection(ImageCollection imageCollectionToLoad, Repository.SvgCollection svgCol, string imageName, Size? size = null)
        {
            // Skips names already present so an image is not rendered a second time for the same
            // key.
            if (imageCollectionToLoad.Images.Keys.Contains(imageName)) return;
            Image image = svgCol.GetImage(imageName, size);
            // GetImage may return null for an unknown name; such names are left out instead of
            // adding an empty entry.
            if (image != null) imageCollectionToLoad.AddImage(image, imageName);
        }

    }
}
