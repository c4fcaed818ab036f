// Stand-in for DevExpress (not served by any registry): a note: an image at the left and the text beside it.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Frames
{
    public class NotePanel : Label
    {
        Image _ArrowImage;

        public NotePanel()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary> The image at the left; the text starts beside it. </summary>
        public Image ArrowImage
        {
            get { return _ArrowImage; }
            set
            {
                _ArrowImage = value;
                Image = value;
                Padding = new Padding(value == null ? 0 : value.Width + 4, Padding.Top, Padding.Right, Padding.Bottom);
            }
        }

        protected virtual bool ShouldSerializeArrowImage()
        {
            return _ArrowImage != null;
        }
    }
}
