// Stand-in for DevExpress (not served by any registry): a control shown as a popup (below a drop-down button);
// HidePopup closes it; CloseUp tells that it closed.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars
{
    public class PopupControl : PanelControl
    {
        ToolStripDropDown _DropDown;

        public event EventHandler CloseUp;

        /// <summary>Shows the control in a drop-down at the screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            Visible = true;
            var host = new ToolStripControlHost(this) { AutoSize = false, Size = Size };
            var dropDown = _DropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                _DropDown = null;
                dropDown.Items.Remove(host);
                Visible = false;
                CloseUp?.Invoke(this, EventArgs.Empty);
            };
            dropDown.Show(screenPoint);
        }

        /// <summary>Closes the shown drop-down (CloseUp follows).</summary>
        public void HidePopup()
        {
            _DropDown?.Close();
        }
    }

    public class PopupControlContainer : PopupControl
    {
    }
}
