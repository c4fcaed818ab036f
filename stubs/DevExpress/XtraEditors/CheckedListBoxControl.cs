// Stand-in for DevExpress (not served by any registry): a checked list box whose ItemCheck reports the check
// state after the change (changes made by handlers stay). Its items are CheckedListBoxItems; a click or the space
// key asks OnChangeCheck before the check changes, code (SetItemChecked...) does not.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        bool _Applying;
        bool _ByUser;
        bool _ChangeAllowed;
        CheckedListBoxItemCollection _Items;
        ListBoxControlHandler _Handler;

        public CheckedListBoxControl()
        {
            CheckOnClick = true;
        }

        public int ItemCount { get { return Items.Count; } }

        public new CheckedListBoxItemCollection Items { get { return _Items ?? (_Items = new CheckedListBoxItemCollection(this, base.Items)); } }

        public new BaseListBoxControl.SelectedIndexCollection SelectedIndices { get { return new BaseListBoxControl.SelectedIndexCollection(base.SelectedIndices); } }

        /// <summary> The value of the selected item. </summary>
        public new object SelectedValue { get { return SelectedIndex < 0 ? null : Items[SelectedIndex].Value; } }

        public bool ShowToolTips { get; set; } = true;

        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

        public new event MeasureItemEventHandler MeasureItem;

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (_ByUser && !_Applying)
            {
                // a click or the space key: OnChangeCheck decides
                _ByUser = false;
                _ChangeAllowed = false;
                OnChangeCheck(e.Index);
                if (!_ChangeAllowed) { e.NewValue = e.CurrentValue; return; }
            }
            base.OnItemCheck(e);
            if (_Applying) return;
            _Applying = true;
            try { SetItemCheckState(e.Index, e.NewValue); }
            finally { _Applying = false; }
            ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue));
            // the list stores NewValue after this returns: keep what the handlers left
            e.NewValue = GetItemCheckState(e.Index);
        }

        /// <summary> The user toggles the item at index; the base lets the change go ahead. </summary>
        protected virtual void OnChangeCheck(int index)
        {
            _ChangeAllowed = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _ByUser = true;
            try { base.OnMouseUp(e); }
            finally { _ByUser = false; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            _ByUser = true;
            try { base.OnKeyPress(e); }
            finally { _ByUser = false; }
        }

        protected virtual ListBoxControlHandler CreateHandler()
        {
            return new ListBoxControlHandler(null);
        }

        ListBoxControlHandler pHandler { get { return _Handler ?? (_Handler = CreateHandler()); } }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (pHandler.MouseDown(e)) return;
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (pHandler.KeyDown(e)) return;
            base.OnKeyDown(e);
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            if (MeasureItem == null) return;
            using (var g = CreateGraphics())
            {
                var args = new MeasureItemEventArgs(g, 0, ItemHeight);
                MeasureItem(this, args);
                ItemHeight = System.Math.Max(1, System.Math.Min(255, args.ItemHeight));
            }
        }

        /// <summary> Gives an item that comes (back) into the list the check state it carries, without ItemCheck. </summary>
        internal void pRestoreCheckState(int index, CheckedListBoxItem item)
        {
            if (item.CheckState == CheckState.Unchecked) return;
            _Applying = true;
            try { base.SetItemCheckState(index, item.CheckState); }
            finally { _Applying = false; }
        }

        public void UnCheckAll()
        {
            for (int i = 0; i < Items.Count; i++) SetItemChecked(i, false);
        }

        public void UnSelectAll()
        {
            ClearSelected();
        }

        public void SetItemValue(object value, int index)
        {
            Items[index].Value = value;
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
