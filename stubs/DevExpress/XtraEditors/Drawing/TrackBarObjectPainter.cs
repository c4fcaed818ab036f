// Stand-in for DevExpress (not served by any registry): draws a track bar's track: background band, then the thumb.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class TrackBarObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var args = (TrackBarObjectInfoArgs)e;
            DrawBackground(args);
            DrawThumb(args);
        }

        public virtual void DrawBackground(TrackBarObjectInfoArgs e)
        {
            Rectangle r = e.ViewInfo.PointsRect;
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, r.Left, r.Top + r.Height / 2 - 2, r.Width, 4);
        }

        /// <summary> A small bar at the value's place between the range's ends. </summary>
        public virtual void DrawThumb(TrackBarObjectInfoArgs e)
        {
            var item = e.ViewInfo.Item;
            Rectangle r = e.ViewInfo.PointsRect;
            int range = item.Maximum - item.Minimum;
            int x = range <= 0 ? r.Left : r.Left + (int)((long)(e.ViewInfo.Value - item.Minimum) * r.Width / range);
            e.Graphics.FillRectangle(SystemBrushes.ControlText, x - 3, r.Top, 6, r.Height);
        }
    }
}
