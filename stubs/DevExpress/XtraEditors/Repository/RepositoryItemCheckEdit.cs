// Stand-in for DevExpress (not served by any registry): settings of a check box editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "CheckEdit"; } }

        /// <summary> The text beside the box (HTML tags when AllowHtmlDraw). </summary>
        public string Caption { get; set; }

        public bool AutoWidth { get; set; }

        /// <summary> False: a click does not focus the editor (kept). </summary>
        public bool AllowFocused { get; set; } = true;

        /// <summary> Where the box stands beside the caption (kept; the box is at the left). </summary>
        public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }

        public DevExpress.Utils.DefaultBoolean AllowHtmlDraw { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
    }
}
