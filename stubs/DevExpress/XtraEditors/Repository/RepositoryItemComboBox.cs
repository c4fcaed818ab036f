// Stand-in for DevExpress (not served by any registry): settings of a combo box editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
    }
}
