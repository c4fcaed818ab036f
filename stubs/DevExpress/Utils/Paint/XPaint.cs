// Stand-in for DevExpress (not served by any registry): drawing helpers of a graphics cache: an image at a point, and
// a text whose matched part is drawn in other colours (a search hit).
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        public void DrawImage(Graphics graphics, Image image, Point location)
        {
            if (image != null) graphics.DrawImage(image, location);
        }

        /// <summary> The text in the appearance's colour; its part matchedText at index on backColor in foreColor. </summary>
        public void DrawMultiColorString(GraphicsCache cache, Rectangle bounds, string text, string matchedText, AppearanceObject appearance,
            Color foreColor, Color backColor, bool inverse, int index)
        {
            Graphics g = cache.Graphics;
            using (var format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap })
            {
                float x = bounds.X + 2;
                string[] parts = { text.Substring(0, index), text.Substring(index, matchedText.Length), text.Substring(index + matchedText.Length) };
                for (int i = 0; i < parts.Length; i++)
                {
                    if (parts[i].Length == 0) continue;
                    SizeF size = g.MeasureString(parts[i], appearance.Font, int.MaxValue, format);
                    var area = new RectangleF(x, bounds.Y, size.Width, bounds.Height);
                    bool hit = i == 1 != inverse;
                    if (hit) using (var back = new SolidBrush(backColor)) g.FillRectangle(back, area);
                    using (var fore = new SolidBrush(hit ? foreColor : appearance.ForeColor))
                        g.DrawString(parts[i], appearance.Font, fore, new RectangleF(x, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height), format);
                    x += size.Width;
                }
            }
        }
    }
}
