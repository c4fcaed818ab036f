/*
 * Button panel that raises OKClicked only when the OK button key is clicked, and after any button
 * click tries to close the popup that hosts it.
 */
using drametro.ctrl;
using drametro.helper;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    internal class WorkTimeButtonPanel : GALVEFENButtonPanelContainer
    {
        internal delegate void WorkTimeCmdHandler();
        internal event WorkTimeCmdHandler OKClicked;
        public WorkTimeButtonPanel()
        {

        }

        protected override void OnButtonClicked(string key)
        {
            try
            {
                if (key == GALVEFENButtonPanel.CmdButtonKeyOK)
                    OKClicked?.Invoke();
            }
            finally
            {
                // This is in a finally block, so the popup closes even if an OKClicked handler
                // throws.
                pParentHide();
            }
        }

        private void pParentHide()
        {
            try
            {
                // Only a direct PopupContainerControl parent is closed, and any exception from
                // closing is ignored.
                if (Parent is DevExpress.XtraEditors.PopupContainerControl c)
                    c.OwnerEdit.ClosePopup();
            }
            catch { }
        }
    }


}
