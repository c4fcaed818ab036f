// Stand-in for DevExpress (not served by any registry): the colours of a skin element.
using System.Drawing;

namespace DevExpress.Skins
{
    public class SkinColor
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }
}
