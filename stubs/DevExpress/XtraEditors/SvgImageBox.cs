// Stand-in for DevExpress (not served by any registry): a picture box that shows an SVG picture.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors
{
    public class SvgImageBox : PictureBox
    {
        SvgImage _SvgImage;

        public SvgImage SvgImage
        {
            get { return _SvgImage; }
            set
            {
                _SvgImage = value;
                Image = value?.Render(ClientSize.IsEmpty ? (Size?)null : ClientSize, null);
            }
        }

        /// <summary>
        /// Stretch, Zoom and Squeeze all show the picture zoomed and read back as Squeeze in this
        /// stub, unlike DevExpress, which keeps each mode as set.
        /// </summary>
        public new SvgImageSizeMode SizeMode
        {
            get { return base.SizeMode == PictureBoxSizeMode.Zoom ? SvgImageSizeMode.Squeeze : SvgImageSizeMode.Clip; }
            set { base.SizeMode = value == SvgImageSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom; }
        }

        public ContentAlignment ImageAlignment { get; set; }

        public bool AutoSizeInLayoutControl { get; set; }

        public SvgImageBoxItemAppearance ItemAppearance { get; } = new SvgImageBoxItemAppearance();
    }

    public enum SvgImageSizeMode
    {
        Clip,
        Stretch,
        Zoom,
        Squeeze
    }

    public class SvgImageBoxItemAppearance
    {
        public SvgImageBoxItemState Disabled { get; } = new SvgImageBoxItemState();
    }

    public class SvgImageBoxItemState
    {
        public Color FillColor { get; set; }
    }
}
