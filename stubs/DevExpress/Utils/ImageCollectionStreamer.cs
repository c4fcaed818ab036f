// Stand-in for DevExpress (not served by any registry): the images of an ImageCollection as a designer resource
// stores them: a count, then each image as its length and PNG bytes (all numbers Int32, little-endian).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                    Images.Add(new Bitmap(new MemoryStream(reader.ReadBytes(reader.ReadInt32()))));
            }
        }

        public List<Image> Images { get; } = new List<Image>();
    }

    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var bytes = value as byte[];
            return bytes != null ? new ImageCollectionStreamer(bytes) : base.ConvertFrom(context, culture, value);
        }
    }
}
