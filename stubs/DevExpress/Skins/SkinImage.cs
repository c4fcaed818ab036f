// Stand-in for DevExpress (not served by any registry): the image of a skin element.
using System.Drawing;

namespace DevExpress.Skins
{
    public class SkinImage
    {
        public Image Image { get; set; }
    }
}
