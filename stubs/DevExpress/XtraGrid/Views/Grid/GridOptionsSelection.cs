// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsSelection), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
        /// <summary> Kept; the selection is the focused record. </summary>
        public bool MultiSelect { get; set; }
    }
}
