// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsFind), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
    }
}
