// Stand-in for DevExpress (not served by any registry): layout of one grid cell and its editor.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
        internal GridCellInfo(int rowHandle, GridColumn column, Rectangle bounds, RepositoryItem editor, BaseEditViewInfo viewInfo)
        {
            RowHandle = rowHandle;
            Column = column;
            Bounds = bounds;
            Editor = editor;
            ViewInfo = viewInfo;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public Rectangle Bounds { get; }
        public RepositoryItem Editor { get; }
        public BaseEditViewInfo ViewInfo { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject { BackColor = Color.White };

        /// <summary> The text area: the cell less 2 px on each side. </summary>
        public Rectangle CellValueRect { get { return Rectangle.Inflate(Bounds, -2, -2); } }
    }
}
