// Stand-in for DevExpress (not served by any registry): an item of a checked list: its value and check state.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        /// <summary> Kept while the item is out of a list (moved, not yet added); the list holds it otherwise. </summary>
        public CheckState CheckState { get; set; }

        public override string ToString()
        {
            return Value?.ToString() ?? "";
        }
    }
}
