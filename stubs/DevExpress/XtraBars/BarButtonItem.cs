// Stand-in for DevExpress (not served by any registry): a button command of a bar. Acting as a drop-down, a click
// shows its DropDownControl below the pointer.
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
            ItemClick += (s, e) => { if (ActAsDropDown && DropDownControl != null) DropDownControl.ShowPopup(Control.MousePosition); };
        }

        public bool ActAsDropDown { get; set; }

        public BarButtonStyle ButtonStyle { get; set; }

        public bool AllowDrawArrowInMenu { get; set; } = true;

        public PopupControl DropDownControl { get; set; }

        public RibbonItemStyles RibbonStyle { get; set; }
    }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
}
