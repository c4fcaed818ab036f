// Stand-in for DevExpress (not served by any registry): settings of an image combo box (its items).
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        /// <summary> True lets the value be cleared to null. </summary>
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public List<ImageComboBoxItem> Items { get; } = new List<ImageComboBoxItem>();

        /// <summary> True: a double click steps to the next item (kept). </summary>
        public bool CycleOnDblClick { get; set; } = true;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary> False: a click does not focus the editor (kept; the editor takes the focus as a text box does). </summary>
        public bool AllowFocused { get; set; } = true;

        /// <summary> Where the item's image stands (kept; items show as text). </summary>
        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary> The rows the popup list shows at once (kept). </summary>
        public int DropDownRows { get; set; } = 7;
    }
}
