/*
 * Note panel colored from the look and feel's Info and WindowText colors, showing the shared 32x32
 * Information icon. The constructor sets both through virtual hooks that subclasses override.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Frames;
using cyrivo.app.local;

namespace cyrivo.winform {
  [ToolboxItem(true)]
  public class CYRIVONotePanel : NotePanel {

    public CYRIVONotePanel() {
      ChangeColors();
      ChangeImage();
    }

    protected virtual void ChangeColors() {
      BackColor = LookAndFeelHelper.GetSystemColor(this.LookAndFeel, SystemColors.Info);
      ForeColor = LookAndFeelHelper.GetSystemColor(this.LookAndFeel, SystemColors.WindowText);
    }

    protected virtual void ChangeImage() {
      base.ArrowImage = Resources.Shared.Images32x32["Information"];
    }

    /// <summary>
    /// The designer does not serialize the image, because the constructor always sets it.
    /// </summary>
    protected override bool ShouldSerializeArrowImage() {
      return false;
    }
  }
}
