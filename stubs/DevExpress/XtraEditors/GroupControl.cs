// Stand-in for DevExpress (not served by any registry): a panel with an optional caption.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class GroupControl : PanelControl
    {
        public bool ShowCaption { get; set; } = true;

        public Locations CaptionLocation { get; set; }

        /// <summary> The look of the caption (kept; the caption is drawn plainly). </summary>
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
    }
}
