// Stand-in for DevExpress (not served by any registry): a text box editor with an edit value and settings
// created as the type registered for its editor name.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        RepositoryItem _Properties;
        object _EditValue;
        bool _SettingText;

        public virtual string EditorTypeName { get { return "TextEdit"; } }

        public RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)pProperties; } }

        internal RepositoryItem pProperties
        {
            get
            {
                if (_Properties == null)
                {
                    _Properties = EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName, pDefaultPropertiesType);
                    _Properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
                    _Properties.pSetOwnerEdit(this);
                }
                return _Properties;
            }
        }

        internal virtual Type pDefaultPropertiesType { get { return typeof(RepositoryItemTextEdit); } }

        /// <summary> Shares the given settings (an in-place editor of a bar item). </summary>
        internal void pUseProperties(RepositoryItem properties)
        {
            _Properties = properties;
            properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            OnPropertiesChanged();
        }

        internal override RepositoryItem pGetProperties()
        {
            return pProperties;
        }

        protected virtual void OnPropertiesChanged()
        {
            MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            PasswordChar = Properties.PasswordChar;
        }

        /// <summary> Setting it shows its text; typing sets it to the text. Each change raises EditValueChanged. </summary>
        public override object EditValue
        {
            get { return _EditValue; }
            set
            {
                if (Equals(_EditValue, value)) return;
                _EditValue = value;
                _SettingText = true;
                try { Text = GetDisplayText(value); }
                finally { _SettingText = false; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual string GetDisplayText(object value)
        {
            return value?.ToString() ?? "";
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_SettingText) return;
            _EditValue = Text;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public string ToolTip { get; set; }

        public object MenuManager { get; set; }
    }
}
