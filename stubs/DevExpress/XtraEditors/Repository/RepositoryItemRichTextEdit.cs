// Stand-in for DevExpress (not served by any registry): settings of a rich text (RTF) editor.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "RichTextEdit"; } }

        public int MaxHeight { get; set; }

        public bool ShowCaretInReadOnly { get; set; } = true;

        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public RichEditScrollbarOptions OptionsVerticalScrollbar { get; } = new RichEditScrollbarOptions();
    }
}
