// Stand-in for DevExpress (not served by any registry): an SVG picture kept as its XML; draws its plain shapes (rect, circle, ellipse, polygon).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils.Design;

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// Draws only rect, circle, ellipse and polygon elements, and skips every other element, such
    /// as path, unlike the DevExpress SvgImage, which also renders paths.
    /// </summary>
    [TypeConverter(typeof(SvgImageTypeConverter))]
    public class SvgImage
    {
        readonly XDocument _Document;

        public SvgImage(Stream stream)
        {
            _Document = XDocument.Load(stream);
        }

        SvgImage(XDocument document)
        {
            _Document = document;
        }

        public static SvgImage FromStream(Stream stream)
        {
            return new SvgImage(stream);
        }

        /// <summary> Copy whose elements got the style values (key "Fill") the callback writes into the table. </summary>
        public SvgImage Clone(Action<SvgElement, Hashtable> updateStyle)
        {
            var copy = new XDocument(_Document);
            foreach (XElement element in copy.Root.Descendants())
            {
                var style = new Hashtable();
                if (element.Attribute("fill") != null) style["Fill"] = element.Attribute("fill").Value;
                updateStyle?.Invoke(new SvgElement(element), style);
                if (style["Fill"] != null) element.SetAttributeValue("fill", style["Fill"]);
            }
            return new SvgImage(copy);
        }

        /// <summary> Draws the picture scaled to size (its own size when null); a palette may change each fill colour. </summary>
        public Image Render(Size? size, ISvgPaletteProvider palette)
        {
            float[] box = pViewBox();
            Size target = size ?? new Size((int)Math.Ceiling(box[2]), (int)Math.Ceiling(box[3]));
            var bmp = new Bitmap(Math.Max(1, target.Width), Math.Max(1, target.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.ScaleTransform(target.Width / box[2], target.Height / box[3]);
                g.TranslateTransform(-box[0], -box[1]);
                foreach (XElement e in _Document.Root.Descendants())
                {
                    // Only the fill attribute is read, so a colour set through a style attribute
                    // or a CSS class is not applied and the shape is drawn black, whereas
                    // DevExpress applies those styles.
                    string fill = (string)e.Attribute("fill") ?? "black";
                    if (fill == "none") continue;
                    Color color = ColorTranslator.FromHtml(fill);
                    if (palette != null) color = palette.GetColor(color);
                    using (var brush = new SolidBrush(color))
                    {
                        switch (e.Name.LocalName)
                        {
                            case "rect": g.FillRectangle(brush, pNum(e, "x"), pNum(e, "y"), pNum(e, "width"), pNum(e, "height")); break;
                            case "circle": g.FillEllipse(brush, pNum(e, "cx") - pNum(e, "r"), pNum(e, "cy") - pNum(e, "r"), 2 * pNum(e, "r"), 2 * pNum(e, "r")); break;
                            case "ellipse": g.FillEllipse(brush, pNum(e, "cx") - pNum(e, "rx"), pNum(e, "cy") - pNum(e, "ry"), 2 * pNum(e, "rx"), 2 * pNum(e, "ry")); break;
                            case "polygon":
                                float[] p = pNumbers((string)e.Attribute("points"));
                                if (p.Length >= 6) g.FillPolygon(brush, Enumerable.Range(0, p.Length / 2).Select(i => new PointF(p[2 * i], p[2 * i + 1])).ToArray());
                                break;
                        }
                    }
                }
            }
            return bmp;
        }

        float[] pViewBox()
        {
            float[] box = pNumbers((string)_Document.Root.Attribute("viewBox"));
            if (box.Length == 4 && box[2] > 0 && box[3] > 0) return box;
            float w = pNum(_Document.Root, "width"), h = pNum(_Document.Root, "height");
            return new float[] { 0, 0, w > 0 ? w : 32, h > 0 ? h : 32 };
        }

        static float pNum(XElement e, string name)
        {
            float[] n = pNumbers((string)e.Attribute(name));
            return n.Length > 0 ? n[0] : 0;
        }

        static float[] pNumbers(string text)
        {
            if (string.IsNullOrEmpty(text)) return new float[0];
            return text.Replace("px", "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    /// <summary> Reads an SvgImage from the bytes a resource file holds. </summary>
    public class SvgImageTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is byte[] bytes) return new SvgImage(new MemoryStream(bytes));
            return base.ConvertFrom(context, culture, value);
        }
    }
}
