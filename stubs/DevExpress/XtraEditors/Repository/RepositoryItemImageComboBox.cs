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
    }
}
