// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsView), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool RowAutoHeight { get; set; } = false;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }
}
