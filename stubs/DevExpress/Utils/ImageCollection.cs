// Stand-in for DevExpress (not served by any registry): named bitmaps.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Images Images { get; } = new Images();

        public Size ImageSize { get; set; } = new Size(16, 16);

        /// <summary> Setting it replaces the images by the stream's (unnamed until SetKeyName). </summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return null; }
            set
            {
                Images.Clear();
                if (value != null) foreach (Image image in value.Images) Images.Add(image, "");
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Clear()
        {
            Images.Clear();
        }

        public void AddImage(Image image, string key)
        {
            Images.Add(image, key);
        }
    }
}
