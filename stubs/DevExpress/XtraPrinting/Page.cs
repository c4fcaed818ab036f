// Stand-in for DevExpress (not served by any registry): a printed page of a document: its picture (1/100 inch a pixel)
// and the texts printed on it, in print order.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class Page
    {
        public Page(Size size)
        {
            Image = new Bitmap(size.Width, size.Height);
        }

        public Bitmap Image { get; }

        public List<string> Texts { get; } = new List<string>();
    }
}
