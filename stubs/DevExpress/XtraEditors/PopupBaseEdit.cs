// Stand-in for DevExpress (not served by any registry): an editor with a drop-down popup; on close the popup's
// result becomes the edit value.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : TextEdit
    {
        ToolStripDropDown _DropDown;

        public bool IsPopupOpen { get; private set; }

        /// <summary> The open popup window; null while closed. </summary>
        internal Control pPopupWindow { get { return _DropDown; } }

        /// <summary> The control the popup shows; null: no popup. </summary>
        protected virtual Control GetPopupContent()
        {
            return null;
        }

        /// <summary> The edit value the closing popup hands over. </summary>
        protected virtual object GetPopupResult()
        {
            return EditValue;
        }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen) return;
            var query = new System.ComponentModel.CancelEventArgs();
            QueryPopUp?.Invoke(this, query);
            if (query.Cancel) return;
            Control content = GetPopupContent();
            if (content == null) return;
            _DropDown = new ToolStripDropDown { AutoClose = true };
            _DropDown.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size });
            _DropDown.Closed += (s, e) => ClosePopup();
            IsPopupOpen = true;
            _DropDown.Show(this, 0, Height);
            Popup?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary> Raised before the popup opens; Cancel keeps it closed. </summary>
        public event System.ComponentModel.CancelEventHandler QueryPopUp;

        /// <summary> Raised once the popup shows. </summary>
        public event System.EventHandler Popup;

        /// <summary> Raised once the popup has closed and handed over its result. </summary>
        public event System.EventHandler CloseUp;

        public void ClosePopup()
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            EditValue = GetPopupResult();
            ToolStripDropDown dropDown = _DropDown;
            _DropDown = null;
            // the content belongs to the editor's settings and outlives the drop-down
            ((ToolStripControlHost)dropDown.Items[0]).Control.Parent = null;
            dropDown.Items.Clear();
            dropDown.Close();
            dropDown.Dispose();
            CloseUp?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
