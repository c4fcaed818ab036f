/*
 * Makes a CheckedListBoxControl act like a radio group. On each ItemCheck event it unchecks every
 * other checked item. When OneItemMustBeChecked is set, it re-checks the item that raised the
 * event if nothing is left checked. Dispose detaches the handler and drops the control reference.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;

namespace devx.ctrl
{
  public sealed class CheckedListBoxToggle : System.IDisposable
  {
    #region Fields

    private CheckedListBoxControl _CheckedListBoxControl;
    /// <summary>
    /// Set only while pToggleChecks runs, so that the ItemCheck events raised by its own
    /// SetItemCheckState calls return at once.
    /// </summary>
    private bool _Toggling;

    #endregion Fields

    #region Constructors

    public CheckedListBoxToggle(CheckedListBoxControl listBox)
    {
      _CheckedListBoxControl = listBox;
      _CheckedListBoxControl.ItemCheck += pCheckedListBoxItemCheck;
      OneItemMustBeChecked = false;
    }

    #endregion Constructors

    public void Dispose()
    {
      if (_CheckedListBoxControl is not null)
      {
        // Detaching the handler lets the control be freed independently of this object. Calling
        // Dispose a second time does nothing because the reference is already null.
        _CheckedListBoxControl.ItemCheck -= pCheckedListBoxItemCheck;
        _CheckedListBoxControl = null;
      }
    }

    #region Properties

    public bool OneItemMustBeChecked { get; set; }

    #endregion Properties

    private void pCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
    {
      pToggleChecks(e);
    }

    private void pToggleChecks(ItemCheckEventArgs e)
    {
      // don't handle recursive events in case we call
      // set item check state below which in turn calls
      // the item check event handler
      if (_Toggling)
        return;
      _Toggling = true;
      try
      {
        // Walks every item and unchecks all checked ones except e.Index. For example, with items 1
        // and 3 checked and the event for 3, only item 1 is unchecked.
        for (int i = 0; i < _CheckedListBoxControl.ItemCount; i++)
          if (_CheckedListBoxControl.GetItemChecked(i) && i != e.Index)
            _CheckedListBoxControl.SetItemCheckState(i, CheckState.Unchecked);
      }
      finally
      {
        // one item must be checked
        if (OneItemMustBeChecked && _CheckedListBoxControl.CheckedIndices.Count == 0)
          _CheckedListBoxControl.SetItemCheckState(e.Index, CheckState.Checked);
        // The flag is cleared in finally, so a failing SetItemCheckState cannot leave the handler
        // permanently disabled.
        _Toggling = false;
      }
    }
  }
}
