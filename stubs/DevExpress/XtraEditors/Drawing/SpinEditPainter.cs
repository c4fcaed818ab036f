// Stand-in for DevExpress (not served by any registry): draws a number editor: background and text by its paint
// appearance, then (detail level Full) an up and a down button at the right edge.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class SpinEditPainter : ButtonEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = (BaseSpinEditViewInfo)info.ViewInfo;
            Graphics g = info.Cache.Graphics;
            if (vi.PaintAppearance.Options.UseBackColor) vi.PaintAppearance.FillRectangle(info.Cache, vi.Bounds);
            using (StringFormat format = vi.PaintAppearance.TextOptions.GetStringFormat())
                vi.PaintAppearance.DrawString(info.Cache, vi.DisplayText, vi.ContentRect, format);
            Rectangle b = vi.ButtonsBounds;
            if (b.Width <= 0 || b.Height < 2) return;
            var up = new Rectangle(b.X, b.Y, b.Width, b.Height / 2);
            var down = new Rectangle(b.X, up.Bottom, b.Width, b.Height - up.Height);
            ControlPaint.DrawScrollButton(g, up, ScrollButton.Up, ButtonState.Normal);
            ControlPaint.DrawScrollButton(g, down, ScrollButton.Down, ButtonState.Normal);
        }

        protected override void DrawBorder(ControlGraphicsInfoArgs info)
        {
        }
    }
}
