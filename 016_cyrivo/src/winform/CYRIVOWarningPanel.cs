/*
 * Warning variant of the note panel: red text on the Info background with the Warning icon, and a
 * Warnings list whose text becomes the panel text.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using cyrivo.app.local;
using cyrivo.helper;
using cyrivo.helper.list;

namespace cyrivo.winform {

  [ToolboxItem(true)]
  public class CYRIVOWarningPanel : CYRIVONotePanel {
    private JoinListSingleLine<string> _Warnings;

    public CYRIVOWarningPanel() : base() {
    }

    /// <summary>
    /// This runs from the base constructor, before this class's own constructor body.
    /// </summary>
    protected override void ChangeColors() {

      BackColor = LookAndFeelHelper.GetSystemColor(this.LookAndFeel, SystemColors.Info);
      ForeColor = LookAndFeelHelper.GetSystemColor(this.LookAndFeel, Color.Red);
    }

    protected override void ChangeImage() {
      base.ArrowImage = Resources.Shared.Images32x32["Warning"];
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public JoinListSingleLine<string> Warnings {
      get {
        return _Warnings;
      }
      set {
        _Warnings = value;

        // Assigning null empties the panel text. The text is computed only here, on assignment.
        if (_Warnings != null)
          Text = _Warnings.ToString();
        else
          Text = "";
      }
    }
  }
}
