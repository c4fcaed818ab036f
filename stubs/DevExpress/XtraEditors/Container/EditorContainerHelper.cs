// Stand-in for DevExpress (not served by any registry): draws the editors of a container's cells.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Container
{
    public class EditorContainerHelper
    {
        /// <summary> Draws the cell editor's display text with the appearance, its view info's size placed at location. </summary>
        protected void DrawEdit(GraphicsCache cache, RepositoryItem editor, BaseEditViewInfo viewInfo, AppearanceObject appearance, Point location)
        {
            var bounds = new Rectangle(location, viewInfo.Bounds.Size);
            using (var format = appearance.TextOptions.GetStringFormat())
                appearance.DrawString(cache, viewInfo.DisplayText, bounds, format);
        }
    }
}
