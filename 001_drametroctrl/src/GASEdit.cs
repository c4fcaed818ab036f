/*
 * Puts a BottomTracker in a drop-down editor. Registration binds the name GASEdit to the control,
 * its repository item, the popup view info and a button painter that uses the tracker's
 * red-white-green blend. The popup tracker is built on the first show. Each show copies the
 * editor's value into it, and the QueryResultValue handler returns the tracker's value as the
 * result.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace drametro.ctrl {

  //-------------------------------------------------------------------------------------------------

  #region GASEdit

  [UserRepositoryItem("Register")]
  public class RepositoryItemGASEdit : RepositoryItemVASEdit {
    internal const string EditorName = "GASEdit";

    /// <summary>
    /// Registers the editor before the repository item type is first used.
    /// </summary>
    static RepositoryItemGASEdit() {
      Register();
    }

    public RepositoryItemGASEdit() {
    }

    public static new void Register() {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(GASEdit), typeof(RepositoryItemGASEdit),
          typeof(PopupContainerEditViewInfo), new GASButtonEditPainter(), true, null));
    }

    public override string EditorTypeName { get { return EditorName; } }
  }

  public class GASButtonEditPainter : VASButtonEditPainter {

    public GASButtonEditPainter() { }

    protected override ColorBlend The3Colors {
      get { return RepositoryItemTracker.TrackerColorBlend; }
    }
  }


  public class GASEdit : PopupContainerEdit {
    private BottomTracker _SliderGAS;

    #region Constructors

    static GASEdit() {
      RepositoryItemGASEdit.Register();
    }

    public GASEdit() { }

    #endregion Constructors
    public override string EditorTypeName { get { return RepositoryItemGASEdit.EditorName; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemGASEdit Properties { get { return base.Properties as RepositoryItemGASEdit; } }

    /// <summary>
    /// The popup and its tracker are built only while PopupControl is null. The handler added here
    /// reads _SliderGAS, so that field must hold the tracker placed in the container.
    /// </summary>
    public override void ShowPopup() {
      if (this.Properties.PopupControl == null) {
        _SliderGAS = new BottomTracker();
        Properties.PopupSizeable = false;
        Properties.ShowPopupCloseButton = false;
        Properties.QueryResultValue += (s, e) => {
          e.Value = _SliderGAS.EditValue;
        };
        Properties.PopupControl = VASEdit.CreatePopupContainerControl(_SliderGAS, Properties);
      }
      // This runs on every show, so the tracker opens at the editor's current value rather than
      // the one left from the last popup.
      _SliderGAS.EditValue = this.EditValue;
      base.ShowPopup();
    }
    /// <summary>
    /// Returns a standalone tracker whose range, labels and TrackLineY equal the BottomTracker
    /// defaults. Its blend is a new instance with the same colors and positions as
    /// TrackerColorBlend.
    /// </summary>
    public static BottomSlider GetSlider() {
      BottomTracker slider = new BottomTracker();
      slider.Properties.LabelMaximum = "Verbesserung";
      slider.Properties.LabelMinimum = "Verschlechterung";
      slider.Properties.Maximum = 2;
      slider.Properties.Minimum = -2;
      ColorBlend colorBlend = new ColorBlend();
      colorBlend.Colors = new Color[] { Color.Red, Color.White, Color.Green };
      colorBlend.Positions = new float[] { 0.0F, 0.5F, 1.0F };
      slider.Properties.The3Colors = colorBlend;

      slider.Properties.TrackLineY = 50;
      return slider;
    }
  }
}
#endregion
