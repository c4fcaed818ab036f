// Stand-in for DevExpress (not served by any registry): lends a Graphics for measuring outside painting: the one given, or (null) one made here and
// released again.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsInfo
    {
        Bitmap _Bitmap;

        public Graphics Graphics { get; private set; }

        public void AddGraphics(Graphics graphics)
        {
            if (graphics == null)
            {
                _Bitmap = new Bitmap(1, 1);
                graphics = Graphics.FromImage(_Bitmap);
            }
            Graphics = graphics;
        }

        public void ReleaseGraphics()
        {
            if (_Bitmap != null)
            {
                Graphics.Dispose();
                _Bitmap.Dispose();
                _Bitmap = null;
            }
            Graphics = null;
        }
    }
}
