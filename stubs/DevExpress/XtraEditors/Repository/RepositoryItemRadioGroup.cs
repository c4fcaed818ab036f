// Stand-in for DevExpress (not served by any registry): settings of a radio group: its items.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public override string EditorTypeName { get { return "RadioGroup"; } }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();

        public bool AllowFocused { get; set; } = true;

        public BorderStyles BorderStyle { get; set; }
    }
}
