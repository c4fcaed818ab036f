// Stand-in for DevExpress (not served by any registry): draws a control: content, then the border.
using System.Drawing;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Draws a control's border before its content, or after it where IsDrawBorderLast says so.
    /// </summary>
    public class BaseControlPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            if (!IsDrawBorderLast(info)) DrawBorder(info);
            DrawContent(info);
            if (IsDrawBorderLast(info)) DrawBorder(info);
        }

        protected virtual void DrawContent(ControlGraphicsInfoArgs info)
        {
        }

        protected virtual void DrawBorder(ControlGraphicsInfoArgs info)
        {
            Rectangle r = info.Bounds;
            info.Cache.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
        }

        protected virtual bool IsDrawBorderLast(ControlGraphicsInfoArgs info)
        {
            return false;
        }
    }
}
