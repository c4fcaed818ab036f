/*
 * Adds a calculator factory for SliderViewInfo; it overloads the base method rather than
 * overriding it.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace drametro.ctrl {
  public class SliderObjectPainter : TrackBarObjectPainter {


    protected internal virtual TrackBarInfoCalculator GetCalculator(SliderViewInfo viewInfo) {
      return new TrackBarInfoCalculator(viewInfo, this);
    }
  }
}
