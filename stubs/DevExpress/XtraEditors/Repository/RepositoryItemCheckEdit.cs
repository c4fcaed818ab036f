// Stand-in for DevExpress (not served by any registry): settings of a check box editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "CheckEdit"; } }
    }
}
