// Stand-in for DevExpress (not served by any registry): settings of a combo box editor: its items.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        /// <summary> The items to pick from. </summary>
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        /// <summary> Raised (sender: the editor) when the user picks another item in an in-place editor of a bar. </summary>
        public event System.EventHandler SelectedIndexChanged;

        internal void pRaiseSelectedIndexChanged(object editor)
        {
            SelectedIndexChanged?.Invoke(editor, System.EventArgs.Empty);
        }

        /// <summary> True: a double click steps to the next item (kept). </summary>
        public bool CycleOnDblClick { get; set; } = true;
    }
}
