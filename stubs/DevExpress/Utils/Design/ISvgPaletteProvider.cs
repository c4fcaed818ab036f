// Stand-in for DevExpress (not served by any registry): maps the colours of an SVG picture when it is drawn.
using System.Drawing;

namespace DevExpress.Utils.Design
{
    public interface ISvgPaletteProvider
    {
        Color GetColor(Color color);
    }
}
