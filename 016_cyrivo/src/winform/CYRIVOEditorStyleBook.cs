/*
 * An editor style whose border color is fixed to the system inactive-border color; assignments to
 * BorderColor are ignored.
 */
using System.Drawing;
using System.Windows.Forms;
using devx.ctrl;
using DevExpress.XtraBars;

namespace cyrivo.winform
{
    public class CYRIVOEditorStyleBook : CYRIVOEditorStyle
    {
        public CYRIVOEditorStyleBook(Control container) : base(container) { }

        public override Color BorderColor { get => SystemColors.InactiveBorder; set { } }
    }
}
