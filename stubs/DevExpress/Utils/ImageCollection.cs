// Stand-in for DevExpress (not served by any registry): named bitmaps.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Images Images { get; } = new Images();

        public void AddImage(Image image, string key)
        {
            Images.Add(image, key);
        }
    }
}
