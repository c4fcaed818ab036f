// Stand-in for DevExpress (not served by any registry): where a popup panel stands at its owner, and how it appears.
namespace DevExpress.Utils.Win
{
    public enum PopupToolWindowAnchor { TopLeft, TopRight, Top, Bottom, Left, Right, Center, Manual }

    public enum PopupToolWindowAnimation { Slide, Fade, SlideHorizontal }
}
