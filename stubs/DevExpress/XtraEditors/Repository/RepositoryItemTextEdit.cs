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

        /// <summary> The text meant for an empty edit value (kept; the editor shows its value's text). </summary>
        public string NullText { get; set; } = "";

        char _PasswordChar;

        /// <summary> Shown for every character typed; (char)0: the text itself. </summary>
        public char PasswordChar
        {
            get { return _PasswordChar; }
            set { _PasswordChar = value; OnPropertiesChanged(); }
        }

        public BorderStyles BorderStyle { get; set; }

        public DevExpress.Utils.AppearanceObject AppearanceFocused { get; } = new DevExpress.Utils.AppearanceObject();

        public DevExpress.Utils.AppearanceObject AppearanceDisabled { get; } = new DevExpress.Utils.AppearanceObject();

        /// <summary> False: a click does not focus the editor (kept; the editor takes the focus as a text box does). </summary>
        public bool AllowFocused { get; set; } = true;

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public bool HideSelection { get; set; } = true;

        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }
}
