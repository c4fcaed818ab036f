// Stand-in for DevExpress (not served by any registry): painter of a track bar; the track is drawn by a TrackBarObjectPainter.
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class TrackBarPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var viewInfo = (TrackBarViewInfo)info.ViewInfo;
            viewInfo.TrackInfo.Bounds = info.Bounds;
            ObjectPainter.DrawObject(info.Cache, new TrackBarObjectPainter(), viewInfo.TrackInfo);
        }
    }
}
