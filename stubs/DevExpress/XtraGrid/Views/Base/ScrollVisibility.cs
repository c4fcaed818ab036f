// Stand-in for DevExpress (not served by any registry): when a view shows a scroll bar.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }
}
