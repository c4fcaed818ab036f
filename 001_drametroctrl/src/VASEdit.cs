/*
 * Registers a popup container editor named VASEdit with the DevExpress editor registry, binding
 * VASEdit, RepositoryItemVASEdit, the popup container view info and a VASButtonEditPainter under
 * one name. Both static constructors call Register, so registration happens whichever of the two
 * types is touched first. CreatePopupContainerControl wraps any control into a fixed-size popup
 * for such an editor.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace drametro.ctrl {

  //-------------------------------------------------------------------------------------------------

  #region VASEdit

  /// <summary>
  /// Einstellungen des VAS-Editors (visuelle Analogskala): ein Editor, dessen Popup einen Schieberegler zeigt.
  /// </summary>
  [UserRepositoryItem("Register")]
  public class RepositoryItemVASEdit : RepositoryItemPopupContainerEdit {
    internal const string EditorName = "VASEdit";

    static RepositoryItemVASEdit() {
      Register();
    }

    public RepositoryItemVASEdit() {
    }

    public static void Register() {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(VASEdit), typeof(RepositoryItemVASEdit),
          typeof(PopupContainerEditViewInfo), new VASButtonEditPainter(), true, null));
    }

    /// <summary>
    /// Must match the registered name so the registry can find this item's editor class.
    /// </summary>
    public override string EditorTypeName { get { return EditorName; } }
  }

  /// <summary>
  /// Farbverlauf der Skala; abgeleitete Editoren liefern ihre eigenen drei Farben.
  /// </summary>
  public class VASButtonEditPainter : ButtonEditPainter {

    public VASButtonEditPainter() { }

    /// <summary>
    /// Subclasses override this to supply their own three-colour blend; the base returns the
    /// slider's blend.
    /// </summary>
    protected virtual ColorBlend The3Colors {
      get { return RepositoryItemSlider.SliderColorBlend; }
    }
  }

  public class VASEdit : PopupContainerEdit {

    static VASEdit() {
      RepositoryItemVASEdit.Register();
    }

    public VASEdit() { }

    public override string EditorTypeName { get { return RepositoryItemVASEdit.EditorName; } }
    /// <summary>
    /// Returns null if the underlying properties object is not a RepositoryItemVASEdit.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemVASEdit Properties { get { return base.Properties as RepositoryItemVASEdit; } }

    /// <summary>
    /// Popup-Container, den das Control (z.B. der Schieberegler) ganz ausfüllt; nicht größenveränderbar.
    /// </summary>
    public static PopupContainerControl CreatePopupContainerControl(Control control, RepositoryItem repository) {
      PopupContainerControl popup = new PopupContainerControl();
      // The popup takes the control's size before docking, so the control keeps its designed size
      // as the popup's fill.
      popup.Size = control.Size;
      control.Dock = DockStyle.Fill;
      popup.Controls.Add(control);
      RepositoryItemPopupContainerEdit popupRepository = repository as RepositoryItemPopupContainerEdit;
      // Only popup container items are made non-sizeable; other repository items are left
      // unchanged.
      if (popupRepository != null) popupRepository.PopupSizeable = false;
      return popup;
    }
  }

  #endregion
}
