// Stand-in for DevExpress (not served by any registry): pairs a track bar's view info with its track painter.
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TrackBarInfoCalculator
    {
        public TrackBarInfoCalculator(TrackBarViewInfo viewInfo, TrackBarObjectPainter painter)
        {
            ViewInfo = viewInfo;
            Painter = painter;
        }

        public TrackBarViewInfo ViewInfo { get; }
        public TrackBarObjectPainter Painter { get; }
    }
}
