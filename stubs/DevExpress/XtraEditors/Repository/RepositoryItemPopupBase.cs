// Stand-in for DevExpress (not served by any registry): settings of an editor with a popup; Popup is raised
// (sender: the editor) once the popup is shown.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event EventHandler Popup;

        internal void pRaisePopup(object editor)
        {
            Popup?.Invoke(editor, EventArgs.Empty);
        }
    }
}
