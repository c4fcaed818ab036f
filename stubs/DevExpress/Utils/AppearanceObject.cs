// Stand-in for DevExpress (not served by any registry): the font and colours an element is drawn with.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        /// <summary> The font of every appearance that sets none. </summary>
        public static Font DefaultFont { get; set; } = SystemFonts.DefaultFont;

        public Font Font { get; set; } = SystemFonts.DefaultFont;
        Color _ForeColor = Color.Black;

        public Color ForeColor { get { return _ForeColor; } set { _ForeColor = value; Options.UseForeColor = true; } }

        Color _BackColor = Color.Empty, _BackColor2 = Color.Empty;

        public Color BackColor { get { return _BackColor; } set { _BackColor = value; Options.UseBackColor = true; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public Color BackColor2 { get { return _BackColor2; } set { _BackColor2 = value; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        /// <summary> Size and style added to the owner's font (skins are not drawn here: kept as set). </summary>
        public int FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;

        /// <summary> An ImageCollection (or ImageList) and the index of the image drawn with the text; -1: none. </summary>
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary> The image ImageList holds at ImageIndex; null if none. </summary>
        public Image GetImage()
        {
            var collection = ImageList as ImageCollection;
            if (collection != null) return ImageIndex >= 0 && ImageIndex < collection.Images.Count ? collection.Images[ImageIndex] : null;
            var list = ImageList as System.Windows.Forms.ImageList;
            return list != null && ImageIndex >= 0 && ImageIndex < list.Images.Count ? list.Images[ImageIndex] : null;
        }
        public TextOptions TextOptions { get; } = new TextOptions(HorzAlignment.Default, VertAlignment.Default, WordWrap.Default, Trimming.Default);

        /// <summary> Raised when a colour of this appearance is set. </summary>
        public event System.EventHandler Changed;

        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            using (var brush = new SolidBrush(BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }

        /// <summary> A brush of ForeColor. </summary>
        public Brush GetForeBrush(GraphicsCache cache)
        {
            return new SolidBrush(ForeColor);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            using (var brush = new SolidBrush(ForeColor))
                cache.DrawString(text, Font, brush, bounds, format);
        }
    }
}
