// Stand-in for DevExpress (not served by any registry): options of a grid view (GridOptionsView), kept as set.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool RowAutoHeight { get; set; } = false;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        /// <summary> A preview text under each record (CalcPreviewText; see GridView.GetRowPreviewDisplayText). </summary>
        public bool ShowPreview { get; set; }
        /// <summary> A row above the records where a value typed per column filters them. </summary>
        public bool ShowAutoFilterRow { get; set; }
        /// <summary> False: no header row; the records start at the top. </summary>
        public bool ShowColumnHeaders { get; set; } = true;
        public int BestFitMaxRowCount { get; set; } = -1;
        public bool ColumnAutoWidth { get; set; } = true;
        public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean ShowVerticalLines { get; set; }
    }
}
