/*
 * Defines the BottomSlider track bar and its repository item, which adds end labels, a track line
 * height and a three-color blend. Both are registered under the name BottomSlider with
 * SliderViewInfo and SliderPainter. A mouse press jumps the slider to the value under the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

namespace drametro.ctrl {
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraEditors.Registrator;
  using DevExpress.XtraEditors.ViewInfo;
  using DevExpress.LookAndFeel;
  using System.ComponentModel;
  using System.Drawing.Drawing2D;

  #region RepositoryItemSlider
  [UserRepositoryItem("Register")]
  public class RepositoryItemSlider : RepositoryItemTrackBar {
    internal const string EditorName = "BottomSlider";
    public int Increment { get; set; }
    /// <summary>
    /// Used to turn a pixel offset into a value; a range of 0 to 10 gives 10.
    /// </summary>
    public int Range {
      get { return this.Maximum - this.Minimum; }
    }

    private string _LabelMinimum;
    public string LabelMinimum {
      get { return _LabelMinimum; }
      set {
        // The equality check keeps OnPropertiesChanged from firing when the same text is set
        // again.
        if (_LabelMinimum == value)
          return;
        _LabelMinimum = value;
        OnPropertiesChanged();
      }
    }

    private string _LabelMaximum;
    public string LabelMaximum {
      get { return _LabelMaximum; }
      set {
        if (_LabelMaximum == value)
          return;
        _LabelMaximum = value;
        OnPropertiesChanged();
      }
    }

    public int TrackLineY { get; set; }

    /// <summary>
    /// Each item the constructor builds refers to this one instance, so editing its arrays recolors
    /// every slider that still uses it.
    /// </summary>
    public static ColorBlend SliderColorBlend;
    public ColorBlend The3Colors { get; set; }

    static RepositoryItemSlider() {
      ColorBlend colorBlend = new ColorBlend(3);
      colorBlend.Colors = new Color[] { Color.Yellow, Color.Red, Color.FromArgb(82, 8, 8) };
      colorBlend.Positions = new float[] { 0.0F, 0.7F, 1.0F };
      SliderColorBlend = colorBlend;
    }

    public RepositoryItemSlider() {
      this.The3Colors = SliderColorBlend;
      this.LookAndFeel.UseDefaultLookAndFeel = false;
      this.LookAndFeel.Style = LookAndFeelStyle.Flat;
    }

    public static void Register() {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(BottomSlider), typeof(RepositoryItemSlider), typeof(SliderViewInfo), new SliderPainter(), true, null));
    }

    public override string EditorTypeName { get { return EditorName; } }
  }

  #endregion

  #region BottomSlider
  public class BottomSlider : TrackBarControl {
    static BottomSlider() {
      RepositoryItemSlider.Register();
    }

    public BottomSlider() {
      Properties.AutoSize = false;
      Properties.Minimum = 0;
      Properties.Maximum = 10;
      Properties.LabelMinimum = "LabelMinimum";
      Properties.LabelMaximum = "LabelMaximum";
      // Uses the height at construction time and is not updated when the control is resized.
      Properties.TrackLineY = this.Height / 3;
      Value = 0;
    }

    public override string EditorTypeName {
      get { return RepositoryItemSlider.EditorName; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public RepositoryItemSlider Properties {
      get { return base.Properties as RepositoryItemSlider; }
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      Int32 value = this.pGetValueUnderPoint(e.X);
      if (value != this.Value)
        this.Value = value;
      base.OnMouseDown(e);
    }
    /// <summary>
    /// Leaves 10 pixels at each side. Example: with Width 220, a range of 0 to 10 and X at 110, the
    /// result is 100 / 200 * 10 + 0 = 5. Math.Round sends halves to the even value, so 2.5 becomes
    /// 2.
    /// </summary>
    Int32 pGetValueUnderPoint(int MouseX) {
      int width = this.Width;

      int position = MouseX - 10;
      return (Int32)System.Math.Round(((Double)position / (width - 20)) * this.Properties.Range + this.Properties.Minimum);
    }
  }
  #endregion

}
