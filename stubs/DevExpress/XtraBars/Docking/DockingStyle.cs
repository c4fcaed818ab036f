// Stand-in for DevExpress (not served by any registry): where a dock panel stands, and whether it shows.
namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public enum DockVisibility { Visible, Hidden, AutoHide }
}
