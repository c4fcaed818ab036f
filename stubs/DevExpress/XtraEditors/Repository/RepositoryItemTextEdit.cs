// Stand-in for DevExpress (not served by any registry): settings of a text editor.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        int _MaxLength;

        public override string EditorTypeName { get { return "TextEdit"; } }

        /// <summary> 0: no limit. </summary>
        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; OnPropertiesChanged(); }
        }

        public string NullValuePrompt { get; set; }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public bool HideSelection { get; set; } = true;

        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }
}
