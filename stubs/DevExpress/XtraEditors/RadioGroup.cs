// Stand-in for DevExpress (not served by any registry): a group of radio buttons, one per item of Properties.Items;
// SelectedIndex -1 is none selected, EditValue the selected item's value.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : Panel
    {
        int _SelectedIndex = -1;
        object _EditValue;

        public RadioGroup()
        {
            Properties.PropertiesChanged += (s, e) => pCreateButtons();
        }

        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();

        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                if (value == _SelectedIndex) return;
                _SelectedIndex = value;
                _EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
                RadioButton[] buttons = Controls.OfType<RadioButton>().ToArray();
                for (int i = 0; i < buttons.Length; i++) buttons[i].Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                _EditValue = value;
                int index = Properties.Items.FindIndex(item => Equals(item.Value, value));
                // A value that no item holds keeps the old SelectedIndex and raises no event in
                // this stub, whereas in DevExpress SelectedIndex follows the edit value and
                // becomes -1.
                if (index >= 0) SelectedIndex = index;
            }
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        void pCreateButtons()
        {
            Controls.Clear();
            int top = 0;
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var button = new RadioButton { Text = Properties.Items[i].Description, Top = top, Left = 4, AutoSize = true, Checked = i == _SelectedIndex };
                button.CheckedChanged += (s, e) => { if (button.Checked) SelectedIndex = index; };
                Controls.Add(button);
                top += button.Height + 4;
            }
            if (_SelectedIndex < 0 && _EditValue != null) EditValue = _EditValue;
        }
    }
}
