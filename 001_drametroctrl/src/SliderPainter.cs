/*
 * Paints a slider by stretching its track info over the content bounds, copying the view's state
 * and drawing it with the view info's track painter. The border is drawn last, over that content.
 */
namespace drametro.ctrl {

  using DevExpress.XtraEditors.Drawing;
  using DevExpress.Utils.Drawing;
  using DevExpress.XtraEditors.ViewInfo;

  public class SliderPainter : TrackBarPainter {
    protected override void DrawContent(ControlGraphicsInfoArgs info) {
      SliderViewInfo viewInfo = info.ViewInfo as SliderViewInfo;
      viewInfo.TrackInfo.Bounds = info.Bounds;
      viewInfo.TrackInfo.State = viewInfo.TrackInfo.ViewInfo.State;
      ObjectPainter.DrawObject(info.Cache, viewInfo.TrackPainter, viewInfo.TrackInfo);
    }
    protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
      return true;                                                                         //--> DrawObject(..)
    }
  }
}
