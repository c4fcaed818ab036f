// Stand-in for DevExpress (not served by any registry): the image of a bar item (a bitmap or an SVG drawn at SvgImageSize).
using System;
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraBars
{
    public class BarItemImageOptions
    {
        readonly Action _Changed;
        SvgImage _SvgImage;
        Size _SvgImageSize;
        Image _Image;

        internal BarItemImageOptions(Action changed)
        {
            _Changed = changed;
        }

        public SvgImage SvgImage { get { return _SvgImage; } set { _SvgImage = value; _Changed(); } }
        public Size SvgImageSize { get { return _SvgImageSize; } set { _SvgImageSize = value; _Changed(); } }
        public Image Image { get { return _Image; } set { _Image = value; _Changed(); } }
    }
}
