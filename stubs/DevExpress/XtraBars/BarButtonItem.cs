// Stand-in for DevExpress (not served by any registry): a button command of a bar. Acting as a drop-down, a click
// shows its DropDownControl below the pointer; a check button toggles Down on a click.
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
            ItemClick += (s, e) => { if (ActAsDropDown && DropDownControl != null) DropDownControl.ShowPopup(Control.MousePosition); };
            // a check button changes its state before the click's handlers run
            ItemClick += (s, e) => { if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down; };
        }

        /// <summary> The pressed state of a check button. </summary>
        public bool Down { get; set; }

        public bool ActAsDropDown { get; set; }

        public BarButtonStyle ButtonStyle { get; set; }

        public bool AllowDrawArrowInMenu { get; set; } = true;

        public PopupControl DropDownControl { get; set; }

        public RibbonItemStyles RibbonStyle { get; set; }
    }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
}
