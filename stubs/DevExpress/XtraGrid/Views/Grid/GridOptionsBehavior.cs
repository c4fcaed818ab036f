// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsBehavior), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool AutoSelectAllInEditor { get; set; } = true;
    }
}
