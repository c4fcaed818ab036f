// Stand-in for DevExpress (not served by any registry): settings of a check box editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "CheckEdit"; } }

        /// <summary> The text beside the box (HTML tags when AllowHtmlDraw). </summary>
        public string Caption { get; set; }

        public bool AutoWidth { get; set; }

        public DevExpress.Utils.DefaultBoolean AllowHtmlDraw { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
    }
}
