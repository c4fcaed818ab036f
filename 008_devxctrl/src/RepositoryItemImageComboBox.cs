using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace devx.ctrl
{
  /// <summary>
  /// The registry entry under EditorName makes the grid and designer create CYRIVOImageComboBoxEdit
  /// for this repository item.
  /// </summary>
  [UserRepositoryItem("Register")]
  public class CYRIVORepositoryItemImageComboBox : RepositoryItemImageComboBox
  {
    #region Constructors

    static CYRIVORepositoryItemImageComboBox()
    {
      Register();
    }

    public CYRIVORepositoryItemImageComboBox()
    {
    }

    #endregion Constructors

    #region Methods

    internal const string EditorName = "CYRIVOImageComboBoxEdit";

    /// <summary>
    /// Called from this class's and CYRIVOImageComboBoxEdit's static constructors, so registration runs
    /// before the first repository item or edit instance exists.
    /// </summary>
    public static void Register()
    {
      EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
        EditorName, typeof(CYRIVOImageComboBoxEdit), typeof(CYRIVORepositoryItemImageComboBox),
        typeof(ImageComboBoxEditViewInfo), new ImageComboBoxEditPainter(), true, null));
    }

    #endregion Methods

    #region Properties

    public override string EditorTypeName
    {
      get
      {
        return EditorName;
      }
    }

    #endregion Properties
  }

  public class CYRIVOImageComboBoxEdit : ImageComboBoxEdit
  {
    #region Constructors

    static CYRIVOImageComboBoxEdit()
    {
      CYRIVORepositoryItemImageComboBox.Register();
    }

    public CYRIVOImageComboBoxEdit()
    {
      // Delete and Backspace in OnKeyDown still set EditValue to null directly.
      Properties.AllowNullInput = DefaultBoolean.False;

      // default is true here but we want false in CYRIVO apps since it prevents
      // users from scrolling without realizing it (well that's my opinion anyway) 
      // so we force to false. In situation where scrolling is desired 
      // it is easy to add event handlers etc, but here default is false
      Properties.AllowMouseWheel = false;
    }

    #endregion Constructors

    #region Properties

    public override string EditorTypeName
    {
      get
      {
        return CYRIVORepositoryItemImageComboBox.EditorName;
      }
    }

    /// <summary>
    /// Content serialization lets the designer persist the settings of this edit's repository item.
    /// The cast yields the subclass that the registration creates.
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new CYRIVORepositoryItemImageComboBox Properties
    {
      get
      {
        return base.Properties as CYRIVORepositoryItemImageComboBox;
      }
    }

    #endregion Properties

    protected override void OnKeyDown(KeyEventArgs e)
    {
      try
      {
        base.OnKeyDown(e);
        // This runs after the base handling, so the null replaces whatever the base set for these
        // keys.
        if (e.KeyCode == System.Windows.Forms.Keys.Delete ||
          e.KeyCode == System.Windows.Forms.Keys.Back)
        {
          // force empty
          EditValue = null;
        }
      }
      catch
      {
      }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      // When the wheel is off, it still scrolls the list while the popup is open; otherwise the
      // value is not changed by an unnoticed wheel turn.
      if (Properties.AllowMouseWheel)
      {
        base.OnMouseWheel(e);
        return;
      }
      // otherwise only allow if pop up active
      if (IsPopupOpen)
        base.OnMouseWheel(e);
    }
  }
}
