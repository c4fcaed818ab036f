// Stand-in for DevExpress (not served by any registry): the items of a combo box (any objects, shown as their text).
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(object[] items)
        {
            foreach (object item in items) Add(item);
        }
    }
}
