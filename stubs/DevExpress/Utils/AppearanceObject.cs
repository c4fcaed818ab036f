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
        public Color ForeColor { get; set; } = Color.Black;

        Color _BackColor = Color.Empty, _BackColor2 = Color.Empty;

        public Color BackColor { get { return _BackColor; } set { _BackColor = value; Options.UseBackColor = true; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public Color BackColor2 { get { return _BackColor2; } set { _BackColor2 = value; Changed?.Invoke(this, System.EventArgs.Empty); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions(HorzAlignment.Default, VertAlignment.Default, WordWrap.Default, Trimming.Default);

        /// <summary> Raised when a colour of this appearance is set. </summary>
        public event System.EventHandler Changed;

        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            using (var brush = new SolidBrush(BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            using (var brush = new SolidBrush(ForeColor))
                cache.Graphics.DrawString(text, Font, brush, bounds, format);
        }
    }
}
