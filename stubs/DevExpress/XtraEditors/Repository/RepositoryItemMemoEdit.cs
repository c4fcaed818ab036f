// Stand-in for DevExpress (not served by any registry): settings of a multi-line text editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }

        /// <summary> The space around the text (kept). </summary>
        public System.Windows.Forms.Padding Padding { get; set; }
    }
}
