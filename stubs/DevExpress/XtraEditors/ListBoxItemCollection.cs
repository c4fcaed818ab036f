// Stand-in for DevExpress (not served by any registry): the items of a list box; each change raises ListChanged.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class ListBoxItemCollection : IList
    {
        readonly ListBox.ObjectCollection _Items;

        internal ListBoxItemCollection(ListBox.ObjectCollection items)
        {
            _Items = items;
        }

        public event ListChangedEventHandler ListChanged;

        void pChanged(ListChangedType type, int index)
        {
            ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
        }

        public int Count { get { return _Items.Count; } }

        public object this[int index]
        {
            get { return _Items[index]; }
            set { _Items[index] = value; pChanged(ListChangedType.ItemChanged, index); }
        }

        public int Add(object item)
        {
            int index = _Items.Add(item);
            pChanged(ListChangedType.ItemAdded, index);
            return index;
        }

        public void AddRange(object[] items)
        {
            _Items.AddRange(items);
            pChanged(ListChangedType.Reset, -1);
        }

        public void Insert(int index, object item)
        {
            _Items.Insert(index, item);
            pChanged(ListChangedType.ItemAdded, index);
        }

        public void Remove(object item)
        {
            int index = _Items.IndexOf(item);
            if (index >= 0) RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            _Items.RemoveAt(index);
            pChanged(ListChangedType.ItemDeleted, index);
        }

        public void Clear()
        {
            _Items.Clear();
            pChanged(ListChangedType.Reset, -1);
        }

        public int IndexOf(object item) { return _Items.IndexOf(item); }
        public bool Contains(object item) { return _Items.Contains(item); }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public void CopyTo(System.Array array, int index) { ((ICollection)_Items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return _Items.GetEnumerator(); }
    }
}
