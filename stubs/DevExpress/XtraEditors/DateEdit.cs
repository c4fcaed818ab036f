// Stand-in for DevExpress (not served by any registry): a date editor: the text shows the date in the display
// format; typing a date sets it, an empty text clears it (edit value null); the buttons are those of its settings.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : ButtonEdit
    {
        bool _Parsing;

        public override string EditorTypeName { get { return "DateEdit"; } }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemDateEdit); } }

        /// <summary> The date; DateTime.MinValue while the edit value is empty. </summary>
        public DateTime DateTime
        {
            get { return EditValue is DateTime date ? date : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override string GetDisplayText(object value)
        {
            return value is DateTime ? Properties.DisplayFormat.GetDisplayText(value) : "";
        }

        /// <summary> Typed text: a date becomes the edit value, an empty text clears it; other text waits. </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (_Parsing) return;
            if (string.IsNullOrWhiteSpace(Text)) { if (EditValue != null) EditValue = null; return; }
            if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) && !Equals(EditValue, date.Date))
            {
                _Parsing = true;
                try { EditValue = date.Date; }
                finally { _Parsing = false; }
            }
        }
    }
}
