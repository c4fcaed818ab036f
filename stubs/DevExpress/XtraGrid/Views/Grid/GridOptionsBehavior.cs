// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsBehavior), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool AutoSelectAllInEditor { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowAddRows { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        /// <summary> Kept; records are not edited in the grid here. </summary>
        public bool Editable { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
    }
}
