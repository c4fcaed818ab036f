// Stand-in for DevExpress (not served by any registry): draws the editor of a grid cell.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace DevExpress.XtraGrid
{
    public class GridEditorContainerHelper : EditorContainerHelper
    {
        public void DrawCellEdit(GridViewDrawArgs e, RepositoryItem editor, BaseEditViewInfo viewInfo, AppearanceObject appearance, Point location)
        {
            DrawEdit(e.Cache, editor, viewInfo, appearance, location);
        }
    }
}
