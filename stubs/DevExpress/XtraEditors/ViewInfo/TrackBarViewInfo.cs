// Stand-in for DevExpress (not served by any registry): layout of a track bar: the track between its end points.
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TrackBarViewInfo : BaseEditViewInfo
    {
        public TrackBarViewInfo(RepositoryItem item) : base(item)
        {
            TrackInfo = new TrackBarObjectInfoArgs(this);
        }

        public TrackBarObjectInfoArgs TrackInfo { get; }

        public new RepositoryItemTrackBar Item { get { return base.Item as RepositoryItemTrackBar; } }

        public int Value { get; set; }

        /// <summary> The track, 10 px in from each side. </summary>
        public Rectangle PointsRect
        {
            get { return new Rectangle(Bounds.Left + 10, Bounds.Top, System.Math.Max(0, Bounds.Width - 20), Bounds.Height); }
        }
    }
}
