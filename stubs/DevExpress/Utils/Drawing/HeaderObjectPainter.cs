// Stand-in for DevExpress (not served by any registry): draws a column header: background, frame and caption.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class HeaderObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var header = (GridColumnInfoArgs)e;
            Rectangle r = header.Bounds;
            if (header.AllowColoring) e.Graphics.FillRectangle(SystemBrushes.Control, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(e.Graphics, header.Column.Caption, header.Appearance.Font, r, SystemColors.ControlText);
        }
    }
}
