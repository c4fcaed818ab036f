// Stand-in for DevExpress (not served by any registry): what the track painter of a track bar draws.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TrackBarObjectInfoArgs : ObjectInfoArgs
    {
        public TrackBarObjectInfoArgs(TrackBarViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }

        public TrackBarViewInfo ViewInfo { get; }
    }
}
