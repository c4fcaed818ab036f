// Stand-in for DevExpress (not served by any registry): a checked list box whose ItemCheck reports the check
// state after the change (changes made by handlers stay).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : CheckedListBox
    {
        bool _Applying;

        public CheckedListBoxControl()
        {
            CheckOnClick = true;
        }

        public int ItemCount { get { return Items.Count; } }

        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs e)
        {
            base.OnItemCheck(e);
            if (_Applying) return;
            _Applying = true;
            try { SetItemCheckState(e.Index, e.NewValue); }
            finally { _Applying = false; }
            ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue));
            // the list stores NewValue after this returns: keep what the handlers left
            e.NewValue = GetItemCheckState(e.Index);
        }
    }
}
