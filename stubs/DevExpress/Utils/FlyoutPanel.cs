// Stand-in for DevExpress (not served by any registry): a panel that pops up over its owner control: hidden until
// ShowPopup, which lays it at the anchored edge of the owner, in front, and raises Shown; HidePopup hides it again.
// It shows inside the owner's window (no separate tool window, so GetCurrentObjectInfo gives null).
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;

namespace DevExpress.Utils
{
    public class FlyoutPanel : PanelControl
    {
        public FlyoutPanel()
        {
            base.Visible = false;
        }

        public FlyoutPanelOptions Options { get; } = new FlyoutPanelOptions();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary> The control the panel pops up over. </summary>
        public Control OwnerControl { get; set; }

        /// <summary> True from ShowPopup to HidePopup. </summary>
        public bool IsPopupOpen { get; private set; }

        public event EventHandler Shown;

        public void ShowPopup()
        {
            Control owner = OwnerControl ?? Parent;
            if (owner != null && Parent != owner) owner.Controls.Add(this);
            if (owner != null)
            {
                Width = Math.Min(Width, owner.ClientSize.Width);
                Left = (owner.ClientSize.Width - Width) / 2;
                Top = Options.AnchorType == PopupToolWindowAnchor.Bottom ? owner.ClientSize.Height - Height : 0;
            }
            IsPopupOpen = true;
            base.Visible = true;
            BringToFront();
            Shown?.Invoke(this, EventArgs.Empty);
        }

        public void HidePopup()
        {
            IsPopupOpen = false;
            base.Visible = false;
        }

        /// <summary> The tool window the panel shows in; none here. </summary>
        public ToolFormObjectInfo GetCurrentObjectInfo()
        {
            return null;
        }
    }

    public class FlyoutPanelOptions
    {
        public PopupToolWindowAnchor AnchorType { get; set; } = PopupToolWindowAnchor.TopRight;

        public PopupToolWindowAnimation AnimationType { get; set; }

        /// <summary> A click outside closes the panel (kept; the panel closes by HidePopup). </summary>
        public bool CloseOnOuterClick { get; set; }
    }

    /// <summary> The tool window a popup panel shows in. </summary>
    public class ToolFormObjectInfo
    {
        public ToolFormObjectInfo(Form form)
        {
            Form = form;
        }

        public Form Form { get; }
    }
}
