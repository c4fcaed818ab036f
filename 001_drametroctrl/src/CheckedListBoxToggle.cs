/*
 * Makes a DevExpress checked list act as single-choice by hooking its ItemCheck event and
 * unchecking every other checked item on each change. An optional rule checks the changed item
 * again when nothing is left checked. Dispose unhooks the handler and drops the list reference,
 * and a second call does nothing.
 */
namespace drametro.ctrl
{
    using System;
    using System.Linq;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public sealed class CheckedListBoxToggle : IDisposable
    {
        private CheckedListBoxControl _CheckedListBoxControl;
        private bool _Toggling = false;

        public CheckedListBoxToggle(CheckedListBoxControl listBox)
        {
            _CheckedListBoxControl = listBox;
            _CheckedListBoxControl.ItemCheck += pCheckedListBoxItemCheck;
            OneItemMustBeChecked = false;
        }

        public void Dispose()
        {
            if (_CheckedListBoxControl != null)
            {
                _CheckedListBoxControl.ItemCheck -= pCheckedListBoxItemCheck;
                _CheckedListBoxControl = null;
            }
        }

        public bool OneItemMustBeChecked { get; set; }

        private void pCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            pToggleChecks(e);
        }

        private void pToggleChecks(ItemCheckEventArgs e)
        {
            // Unchecking items below raises ItemCheck again, and this flag makes those nested
            // calls return at once instead of recursing.
            if (_Toggling) return;
            _Toggling = true;
        
            try
            {
                // With item 1 checked, checking item 3 unchecks item 1 and leaves only item 3
                // checked.
                for (int i = 0; i < _CheckedListBoxControl.ItemCount; i++)
                {
                    if (_CheckedListBoxControl.GetItemChecked(i))
                    {
                        if (i != e.Index)
                            _CheckedListBoxControl.SetItemCheckState(i, System.Windows.Forms.CheckState.Unchecked);
                    }
                }
            }
            finally
            {
                // This runs even if the loop throws. When OneItemMustBeChecked is set and the
                // count of checked items is zero, the item from the event is checked again.
                if (OneItemMustBeChecked && _CheckedListBoxControl.CheckedIndices.Count == 0)
                    _CheckedListBoxControl.SetItemCheckState(e.Index, System.Windows.Forms.CheckState.Checked);

                _Toggling = false;
            }
        }
    }
}
