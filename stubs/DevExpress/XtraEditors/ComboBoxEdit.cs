// Stand-in for DevExpress (not served by any registry): a combo box of Properties.Items; the edit value is the item
// picked (from the popup list or by SelectedIndex), shown as its text.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        ListBox _List;

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemComboBox); } }

        public ComboBoxEdit()
        {
            EditValueChanged += (s, e) => SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            ReadOnly = Properties.TextEditStyle != DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        }

        /// <summary> The index of the edit value among the items; setting it picks that item (-1: none). </summary>
        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { return SelectedIndex < 0 ? null : EditValue; }
            set { EditValue = value; }
        }

        public event EventHandler SelectedIndexChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ReadOnly) ShowPopup();
        }

        protected override Control GetPopupContent()
        {
            _List = new ListBox { Width = Width, Height = 120 };
            _List.Items.AddRange(Properties.Items.ToArray());
            _List.SelectedItem = EditValue;
            _List.Click += (s, e) => ClosePopup();
            return _List;
        }

        protected override object GetPopupResult()
        {
            return _List?.SelectedItem ?? EditValue;
        }
    }
}
