// Stand-in for DevExpress (not served by any registry): settings of a look-up editor: its rows (DataSource), the
// field that is the edit value (ValueMember) and the field shown (DisplayMember).
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }

        public object DataSource { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }
    }
}
