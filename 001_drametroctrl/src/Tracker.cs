/*
 * Derives the BottomTracker from the slider, with a range of -2 to 2 and a red-white-green blend,
 * registered under BottomTracker with its own view info and painter. The tracker view info hands
 * out TrackerObjectPainter, which fills the track background with the item's blend and outlines
 * it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using System.Drawing.Drawing2D;

namespace drametro.ctrl {
  [UserRepositoryItem("Register")]
  public class RepositoryItemTracker : RepositoryItemSlider {
    internal new const string EditorName = "BottomTracker";

    public static ColorBlend TrackerColorBlend;

    /// <summary>
    /// Red at the start, white halfway and green at the end of the gradient.
    /// </summary>
    static RepositoryItemTracker() {
      ColorBlend colorBlend = new ColorBlend(3);
      colorBlend.Colors = new Color[] { Color.Red, Color.White, Color.Green };
      colorBlend.Positions = new float[] { 0.0F, 0.5F, 1.0F };
      TrackerColorBlend = colorBlend;
    }

    public RepositoryItemTracker() {
      // Runs after the base constructor has set SliderColorBlend and replaces it with the shared
      // tracker blend.
      The3Colors = TrackerColorBlend;
    }

    public new static void Register() {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(BottomTracker), typeof(RepositoryItemTracker), typeof(TrackerViewInfo), new TrackerPainter(), true, null));
    }

    public override string EditorTypeName { get { return EditorName; } }
  }

  public class BottomTracker : BottomSlider {

    static BottomTracker() {
      RepositoryItemTracker.Register();
    }

    /// <summary>
    /// Overrides the base constructor's 0 to 10 range and placeholder labels, and replaces the
    /// height-based TrackLineY with a fixed 50.
    /// </summary>
    public BottomTracker() {
      Properties.Minimum = -2;
      Properties.Maximum = +2;
      Properties.LabelMinimum = "Verschlechterung";
      Properties.LabelMaximum = "Verbesserung";
      Properties.TrackLineY = 50;
      base.Value = 0;
    }

    public override string EditorTypeName {
      get { return RepositoryItemTracker.EditorName; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemTracker Properties {
      get { return base.Properties as RepositoryItemTracker; }
    }
  }

  public class TrackerPainter : SliderPainter {
    /// <summary>
    /// The cast to TrackerViewInfo matters: TrackPainter and GetTrackPainter are hidden with new,
    /// not overridden. Through a SliderViewInfo reference, the base painter would be used instead
    /// of TrackerObjectPainter.
    /// </summary>
    protected override void DrawContent(ControlGraphicsInfoArgs info) {
      TrackerViewInfo viewInfo = info.ViewInfo as TrackerViewInfo;
      viewInfo.TrackInfo.Bounds = info.Bounds;
      viewInfo.TrackInfo.State = viewInfo.TrackInfo.ViewInfo.State;
      ObjectPainter.DrawObject(info.Cache, viewInfo.TrackPainter, viewInfo.TrackInfo);
    }
  }

  public class TrackerObjectPainter : SliderObjectPainter {
    protected internal virtual TrackBarInfoCalculator GetCalculator(TrackerViewInfo viewInfo) {
      return new TrackBarInfoCalculator(viewInfo, this);
    }

    public override void DrawBackground(TrackBarObjectInfoArgs e) {
      // A 36-pixel-high band that starts 4 pixels below the top of the bounds, at the left edge of
      // the points area.
      Rectangle rect = new Rectangle(e.ViewInfo.PointsRect.Left, e.ViewInfo.Bounds.Top + 4, e.ViewInfo.PointsRect.Right - 4, 36);
      using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.Red, Color.Green, LinearGradientMode.Horizontal)) {
        using (Pen pen = new Pen(Color.FromArgb(50, 88, 134), 2f)) {
          // Replaces the brush's two constructor colors with the item's blend. The positions must
          // start at 0, end at 1 and match the colors in count, or GDI+ rejects the blend.
          linearGradientBrush.InterpolationColors = ((TrackerViewInfo)e.ViewInfo).Item.The3Colors;
          e.Graphics.FillRectangle(linearGradientBrush, rect);
          e.Graphics.DrawRectangle(pen, rect);
        }
      }
    }
    public TrackerObjectPainter() {
    }
  }



  public class TrackerViewInfo : SliderViewInfo {
    public TrackerViewInfo(RepositoryItem item) : base(item) {
    }

    public new TrackerObjectPainter TrackPainter {
      get { return GetTrackPainter(); }
    }

    public new RepositoryItemTracker Item {
      get { return base.Item as RepositoryItemTracker; }
    }

    public new virtual TrackerObjectPainter GetTrackPainter() {
      return new TrackerObjectPainter();
    }

  }

}
