// Stand-in for DevExpress (not served by any registry): drawing cache, here a wrapper around a Graphics.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        public DevExpress.Utils.Paint.XPaint Paint { get; } = new DevExpress.Utils.Paint.XPaint();

        /// <summary>A brush of the colour (the caller does not dispose it).</summary>
        public Brush GetSolidBrush(Color color)
        {
            return new SolidBrush(color);
        }

        public void FillRectangle(Brush brush, Rectangle rect)
        {
            Graphics.FillRectangle(brush, rect);
        }

        public void DrawRectangle(Pen pen, Rectangle rect)
        {
            Graphics.DrawRectangle(pen, rect);
        }

        /// <summary>A pen of the colour, one pixel wide (the caller does not dispose it).</summary>
        public Pen GetPen(Color color)
        {
            return new Pen(color);
        }

        public void DrawLine(Pen pen, Point from, Point to)
        {
            Graphics.DrawLine(pen, from, to);
        }

        public void DrawLine(int x1, int y1, int x2, int y2, Color color, int width)
        {
            using (var pen = new Pen(color, width))
                Graphics.DrawLine(pen, x1, y1, x2, y2);
        }

        /// <summary>Where the texts drawn are recorded (a printed page's texts); null: not recorded.</summary>
        internal System.Collections.Generic.List<string> pTexts { get; set; }

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            pTexts?.Add(text);
            Graphics.DrawString(text, font, brush, bounds, format);
        }

        /// <summary>Text turned by the angle (270: read from bottom to top) into the bounds.</summary>
        public void DrawVString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format, int angle)
        {
            var state = Graphics.Save();
            Graphics.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
            Graphics.RotateTransform(angle);
            bool turned = angle % 180 != 0;
            float w = turned ? bounds.Height : bounds.Width, h = turned ? bounds.Width : bounds.Height;
            Graphics.DrawString(text, font, brush, new RectangleF(-w / 2, -h / 2, w, h), format);
            Graphics.Restore(state);
        }

        public void DrawImage(Image image, Point location)
        {
            if (image != null) Graphics.DrawImage(image, location);
        }

        public SizeF CalcTextSize(string text, Font font)
        {
            return Graphics.MeasureString(text, font);
        }

        /// <summary>The size of the text drawn with vertical alignment (as one line).</summary>
        public SizeF CalcVTextSize(string text, Font font)
        {
            return Graphics.MeasureString(text, font, int.MaxValue, StringFormat.GenericTypographic);
        }
    }
}
