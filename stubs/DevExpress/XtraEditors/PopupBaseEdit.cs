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
            Control content = GetPopupContent();
            if (content == null || IsPopupOpen) return;
            _DropDown = new ToolStripDropDown { AutoClose = true };
            _DropDown.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size });
            _DropDown.Closed += (s, e) => ClosePopup();
            IsPopupOpen = true;
            _DropDown.Show(this, 0, Height);
        }

        public void ClosePopup()
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            EditValue = GetPopupResult();
            ToolStripDropDown dropDown = _DropDown;
            _DropDown = null;
            // the content belongs to the editor's settings and outlives the drop-down
            ((ToolStripControlHost)dropDown.Items[0]).Control.Parent = null;
            dropDown.Close();
            dropDown.Dispose();
        }
    }
}
