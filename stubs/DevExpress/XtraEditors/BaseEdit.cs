// Stand-in for DevExpress (not served by any registry): base of the editors: a text box with an edit value.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public abstract class BaseEdit : TextBox
    {
        public abstract object EditValue { get; set; }

        /// <summary> The editor's settings. </summary>
        public Repository.RepositoryItemTextEdit Properties { get { return (Repository.RepositoryItemTextEdit)pGetProperties(); } }

        internal virtual Repository.RepositoryItem pGetProperties()
        {
            return null;
        }

        /// <summary> The ribbon or bar manager the editor's context menu comes from. </summary>
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }

        /// <summary> The tooltip shown over the editor (kept). </summary>
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }

        /// <summary> The control whose look the editor follows (kept). </summary>
        public IStyleController StyleController { get; set; }
    }
}
