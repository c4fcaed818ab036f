/*
 * View info that exposes the repository item as RepositoryItemSlider and supplies the track
 * painter. The painter is created anew on every read through the virtual GetTrackPainter, so
 * subclasses can supply their own.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace drametro.ctrl {
  public class SliderViewInfo : TrackBarViewInfo {
    public SliderViewInfo(RepositoryItem item) : base(item) {
    }

    public SliderObjectPainter TrackPainter {
      get { return GetTrackPainter(); }
    }

    public new RepositoryItemSlider Item {
      get { return base.Item as RepositoryItemSlider; }
    }

    public virtual SliderObjectPainter GetTrackPainter() {
      return new SliderObjectPainter();
    }

  }

}
