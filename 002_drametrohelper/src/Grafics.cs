using System.Drawing;
using System.IO;

namespace drametro.helper
{
    public static class Grafics
    {
        /// <summary>
        /// A bitmap of the given size filled with one colour (Transparent gives an empty image).
        /// </summary>
        public static Bitmap ColoredBitmap(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// The colour as "#RRGGBB", as SVG fill attributes take it; alpha is left out.
        /// </summary>
        public static string HexColor(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// An icon of size x size pixels holding the image as one 32-bit entry (with alpha), the
        /// icon format every runtime reads.
        /// </summary>
        public static Icon PngIconFromImage(Image image, int size)
        {
            using (Bitmap bitmap = new Bitmap(image, size, size))
            {
                int maskRow = (size + 31) / 32 * 4;
                MemoryStream ico = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(ico);
                // ICONDIR: reserved, type 1 = icon, one entry
                writer.Write((short)0); writer.Write((short)1); writer.Write((short)1);
                // ICONDIRENTRY: width, height (0 = 256), no palette, reserved, planes, bits per pixel, size, offset
                writer.Write((byte)(size >= 256 ? 0 : size)); writer.Write((byte)(size >= 256 ? 0 : size));
                writer.Write((byte)0); writer.Write((byte)0);
                writer.Write((short)1); writer.Write((short)32);
                writer.Write(40 + size * size * 4 + maskRow * size); writer.Write(6 + 16);
                // BITMAPINFOHEADER: the height counts colour rows and mask rows
                writer.Write(40); writer.Write(size); writer.Write(size * 2);
                writer.Write((short)1); writer.Write((short)32);
                writer.Write(0); writer.Write(size * size * 4 + maskRow * size);
                writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0);
                // colour rows bottom up as BGRA, then an empty AND mask (the alpha decides)
                for (int y = size - 1; y >= 0; y--)
                    for (int x = 0; x < size; x++)
                        writer.Write(bitmap.GetPixel(x, y).ToArgb());
                writer.Write(new byte[maskRow * size]);
                writer.Flush();
                ico.Position = 0;
                return new Icon(ico);
            }
        }
    }
}
