// Stand-in for DevExpress (not served by any registry): filter and detail options of a grid view, kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public int MRUColumnFilterListCount { get; set; } = 5;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }
}
