// Stand-in for DevExpress (not served by any registry): a look-up editor over Properties.DataSource: the edit value
// is the ValueMember of a row, the text its DisplayMember. Typing searches: the first row whose text starts with
// the typed letters becomes the value and the rest of its text is selected; the popup lists all rows.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : PopupBaseEdit, IPopupControl
    {
        ListBox _List;
        string _Search = "";

        public LookUpEdit()
        {
            ReadOnly = true;
            BackColor = System.Drawing.SystemColors.Window;
            // the settings come with the editor, so they know it from the start
            _ = pProperties;
        }

        public override string EditorTypeName { get { return "LookUpEdit"; } }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)pProperties; } }

        internal override Type pDefaultPropertiesType { get { return typeof(RepositoryItemLookUpEdit); } }

        public Control PopupWindow { get { return pPopupWindow; } }

        IList pRows { get { return Properties.DataSource == null ? new object[0] : ListBindingHelper.GetList(Properties.DataSource) as IList; } }

        object pField(object row, string member)
        {
            PropertyDescriptor property = ListBindingHelper.GetListItemProperties(pRows)[member ?? ""];
            return property == null ? row : property.GetValue(row);
        }

        string pText(object row) { return Convert.ToString(pField(row, Properties.DisplayMember)); }

        object pValue(object row) { return pField(row, Properties.ValueMember); }

        /// <summary> The row whose value is the edit value, else null. </summary>
        public object GetSelectedDataRow()
        {
            return pRows.Cast<object>().FirstOrDefault(r => Equals(Convert.ToString(pValue(r)), Convert.ToString(EditValue)) && EditValue != null);
        }

        protected override string GetDisplayText(object value)
        {
            object row = value == null ? null : pRows.Cast<object>().FirstOrDefault(r => Equals(Convert.ToString(pValue(r)), Convert.ToString(value)));
            return row == null ? "" : pText(row);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar)) return;
            string search = _Search + e.KeyChar;
            object row = pFind(search) ?? pFind(search = e.KeyChar.ToString());
            if (row == null) return;
            _Search = search;
            EditValue = pValue(row);
            Select(search.Length, Text.Length - search.Length);
            e.Handled = true;
        }

        object pFind(string search)
        {
            return pRows.Cast<object>().FirstOrDefault(r => pText(r).StartsWith(search, StringComparison.CurrentCultureIgnoreCase));
        }

        protected override void OnLeave(EventArgs e)
        {
            _Search = "";
            base.OnLeave(e);
        }

        public override void ShowPopup()
        {
            base.ShowPopup();
            if (IsPopupOpen) Properties.pRaisePopup(this);
        }

        protected override Control GetPopupContent()
        {
            _List = new ListBox { Width = Width, Height = 120 };
            foreach (object row in pRows) _List.Items.Add(pText(row));
            object selected = GetSelectedDataRow();
            _List.SelectedIndex = selected == null ? -1 : pRows.IndexOf(selected);
            _List.Click += (s, e) => ClosePopup();
            return _List;
        }

        protected override object GetPopupResult()
        {
            return _List == null || _List.SelectedIndex < 0 ? EditValue : pValue(pRows[_List.SelectedIndex]);
        }
    }
}
