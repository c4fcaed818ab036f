// Stand-in for DevExpress (not served by any registry): an item of a layout holding a control: the caption takes
// TextSize (plus TextToControlDistance) at the left, or its height on top; the control fills the rest.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }

        public TextAlignModeItem TextAlignMode { get; set; }

        public int TextToControlDistance { get; set; } = 5;

        bool pTextShown { get { return TextVisible && TextSize.Width + TextSize.Height > 0; } }

        internal Rectangle pTextBounds
        {
            get
            {
                Rectangle r = pInner;
                return TextLocation == Locations.Top ? new Rectangle(r.X, r.Y, r.Width, TextSize.Height) : new Rectangle(r.X, r.Y, TextSize.Width, r.Height);
            }
        }

        internal Rectangle pControlBounds
        {
            get
            {
                Rectangle r = pInner;
                if (!pTextShown) return r;
                if (TextLocation == Locations.Top) return new Rectangle(r.X, r.Y + TextSize.Height + 2, r.Width, r.Height - TextSize.Height - 2);
                int offset = TextSize.Width + TextToControlDistance;
                return new Rectangle(r.X + offset, r.Y, r.Width - offset, r.Height);
            }
        }

        Rectangle pInner
        {
            get { return new Rectangle(Location.X + Padding.Left, Location.Y + Padding.Top, Size.Width - Padding.Left - Padding.Right, Size.Height - Padding.Top - Padding.Bottom); }
        }
    }

    /// <summary> An empty place of a layout. </summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }

    /// <summary> A text of a layout. </summary>
    public class SimpleLabelItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }
}
