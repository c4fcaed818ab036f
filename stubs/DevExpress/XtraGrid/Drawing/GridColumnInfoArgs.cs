// Stand-in for DevExpress (not served by any registry): what a grid column header is drawn with.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumnInfoArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; }

        public bool AllowColoring { get; set; } = true;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary> Sort glyph, filter button and the like inside the header. </summary>
        public DrawElementInfoCollection InnerElements { get; } = new DrawElementInfoCollection();
    }
}
