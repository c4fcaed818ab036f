// Stand-in for DevExpress (not served by any registry): a combo box of Properties.Items; it shows the description
// of the item whose value is the edit value, and its popup lists the items to pick from. Buttons other than the combo
// button show at its right edge; a click on one raises ButtonClick.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ImageComboBoxEdit : PopupBaseEdit
    {
        ListBox _List;

        public ImageComboBoxEdit()
        {
            ReadOnly = true;
        }

        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemImageComboBox); } }

        /// <summary> The item whose value is the edit value; null if none is. </summary>
        public object SelectedItem
        {
            get { return Properties.Items.FirstOrDefault(i => Equals(i.Value, EditValue)); }
            set { EditValue = (value as ImageComboBoxItem)?.Value; }
        }

        /// <summary> The index of the selected item; setting it selects that item (-1: none). </summary>
        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(SelectedItem as ImageComboBoxItem); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick as a click on the button does.</summary>
        public void PerformClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ButtonEdit.pShowButtons(this, Properties.Buttons.Where(b => b.Visible && b.Kind != ButtonPredefines.Combo), PerformClick);
        }

        protected override string GetDisplayText(object value)
        {
            ImageComboBoxItem item = Properties.Items.FirstOrDefault(i => Equals(i.Value, value));
            return item != null ? item.Description : base.GetDisplayText(value);
        }

        protected override Control GetPopupContent()
        {
            _List = new ListBox { Width = Width, Height = 120 };
            _List.Items.AddRange(Properties.Items.ToArray());
            _List.SelectedItem = Properties.Items.FirstOrDefault(i => Equals(i.Value, EditValue));
            _List.Click += (s, e) => ClosePopup();
            return _List;
        }

        protected override object GetPopupResult()
        {
            var item = _List?.SelectedItem as ImageComboBoxItem;
            return item != null ? item.Value : EditValue;
        }
    }
}
