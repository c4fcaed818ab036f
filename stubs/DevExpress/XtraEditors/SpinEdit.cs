// Stand-in for DevExpress (not served by any registry): a number editor: the edit value is a number between the
// settings' MinValue and MaxValue (when they differ); typing a number sets it.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : TextEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemSpinEdit); } }

        public decimal Value
        {
            get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); }
            set
            {
                if (Properties.MinValue < Properties.MaxValue) value = Math.Min(Properties.MaxValue, Math.Max(Properties.MinValue, value));
                EditValue = Properties.IsFloatValue ? value : Math.Round(value);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal number) && number != Value)
                Value = number;
        }
    }
}
