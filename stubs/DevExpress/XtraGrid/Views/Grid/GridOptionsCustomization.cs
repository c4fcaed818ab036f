// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsCustomization), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }
}
