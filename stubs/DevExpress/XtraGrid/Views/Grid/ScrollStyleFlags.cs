// Stand-in for DevExpress (not served by any registry): how a grid view scrolls (kept).
namespace DevExpress.XtraGrid.Views.Grid
{
    [System.Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }
}
