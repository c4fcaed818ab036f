// Stand-in for DevExpress (not served by any registry): the items of a checked list; a value is wrapped in a
// CheckedListBoxItem, an item keeps its check state when it is removed and inserted again, each change raises
// ListChanged.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Wraps values as CheckedListBoxItem entries of the owner's list box, restoring saved check
    /// states on adding; changes raise ListChanged.
    /// </summary>
    public class CheckedListBoxItemCollection : IEnumerable
    {
        readonly CheckedListBoxControl _Owner;
        readonly ListBox.ObjectCollection _Items;

        internal CheckedListBoxItemCollection(CheckedListBoxControl owner, ListBox.ObjectCollection items)
        {
            _Owner = owner;
            _Items = items;
        }

        public event ListChangedEventHandler ListChanged;

        void pChanged(ListChangedType type, int index)
        {
            ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
        }

        public int Count { get { return _Items.Count; } }

        public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)_Items[index]; } }

        static CheckedListBoxItem pItem(object value)
        {
            return value as CheckedListBoxItem ?? new CheckedListBoxItem(value);
        }

        public int Add(object value)
        {
            CheckedListBoxItem item = pItem(value);
            int index = _Items.Add(item);
            _Owner.pRestoreCheckState(index, item);
            pChanged(ListChangedType.ItemAdded, index);
            return index;
        }

        public void AddRange(object[] values)
        {
            foreach (object value in values)
            {
                CheckedListBoxItem item = pItem(value);
                _Owner.pRestoreCheckState(_Items.Add(item), item);
            }
            pChanged(ListChangedType.Reset, -1);
        }

        public void Insert(int index, object value)
        {
            CheckedListBoxItem item = pItem(value);
            _Items.Insert(index, item);
            _Owner.pRestoreCheckState(index, item);
            pChanged(ListChangedType.ItemAdded, index);
        }

        public int IndexOf(object item) { return _Items.IndexOf(item); }

        public void Remove(object item)
        {
            int index = _Items.IndexOf(item);
            if (index >= 0) RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            // DevExpress items always hold their own check state; here the owner holds it while
            // the item is listed, so removal copies it to the item.
            this[index].CheckState = _Owner.GetItemCheckState(index);
            _Items.RemoveAt(index);
            pChanged(ListChangedType.ItemDeleted, index);
        }

        public void Clear()
        {
            _Items.Clear();
            pChanged(ListChangedType.Reset, -1);
        }

        public IEnumerator GetEnumerator() { return _Items.GetEnumerator(); }
    }
}
