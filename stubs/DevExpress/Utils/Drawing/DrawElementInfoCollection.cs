// Stand-in for DevExpress (not served by any registry): the small elements drawn inside a header (sort glyph, filter button); a header here has none.
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class DrawElementInfoCollection : Collection<Size>
    {
        /// <summary> The room the elements take side by side: summed widths, the largest height. </summary>
        public Size CalcMinSize(Graphics g, ref bool canDraw)
        {
            int width = 0, height = 0;
            foreach (Size size in this)
            {
                width += size.Width;
                height = System.Math.Max(height, size.Height);
            }
            return new Size(width, height);
        }
    }
}
