// Stand-in for DevExpress (not served by any registry): when a bar item shows.
namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
}
