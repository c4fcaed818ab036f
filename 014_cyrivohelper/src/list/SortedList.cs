using System;
using System.Collections.Generic;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// Allows the creation of a generic list that is permanently sorted based on an IComparer.
    /// </summary>
    /// <typeparam name="T">Element type.</typeparam>
    public partial class SortedList<T> : IList<T>, System.Collections.IList
    {
        /// <summary>
        /// The list used for internal
        /// </summary>
        private List<T> _List = new List<T>();

        #region Constructor(s)

        /// <summary>
        /// Construct a new sorted list.
        /// </summary>
        /// <param name="comparer">Sorted order to maintain. Cannot be null.</param>
        public SortedList(IComparer<T> comparer)
        {
            // A null comparer is not rejected. List.BinarySearch then falls back to
            // Comparer<T>.Default.
            this.Comparer = comparer;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The algorithm used to sort the list.
        /// Comparer to use when ordering list. Cannot be null.
        /// </summary>
        public IComparer<T> Comparer
        {
            get;
            set;
        }

        #endregion

        #region IList<T> Members

        /// <summary>
        /// Add item to the sorted list.
        /// </summary>
        /// <param name="item">Item to add.</param>
        public void Add(T item)
        {
            // BinarySearch relies on the list already being sorted by this Comparer. Changing
            // Comparer after items were added leaves the order stale for later searches.
            int index = _List.BinarySearch(item, this.Comparer);
            if (index < 0)
            {
                // BinarySearch returns the complement of the index of the next element if the item is not found
                index = ~index;
                // Example: in [1,3,5], adding 4 returns ~2; the complement is 2, which gives
                // [1,3,4,5].
                _List.Insert(index, item);
            }
            else
            {
                // The item already exists in this list, the order is specified.
                _List.Insert(index, item);
            }
            // The hook runs before the event, and both see the item's actual index.
            this.OnAdded(item, index);
            this.pRaiseChangedEvent(item, SortedListChangedType.ItemAdded);
        }

        /// <summary>
        /// Method which fires when an item is added to the sorted list.
        /// </summary>
        /// <param name="item">Item added.</param>
        /// <param name="index">Index of the added item.</param>
        protected virtual void OnAdded(T item, int index)
        {
        }

        /// <summary>
        /// Remove item if it exists in the list.
        /// Your success or failure to remove an item requires that the Comparer
        /// used for this list function properly.
        /// </summary>
        /// <param name="item">Item to find and remove.</param>
        public bool Remove(T item)
        {
            int index = this.IndexOf(item);

            if (index == -1)
            {
                return false;
            }

            this.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Remove the item at the specified location from the list. OnRemove
        /// is called to notify any listeners about the item in this location
        /// being removed. Then the item is removed from the list.
        /// </summary>
        /// <param name="index">Index of item to remove.</param>
        public void RemoveAt(int index)
        {
            // Read the item first so that the hook and the event can report it.
            T item = this[index];

            _List.RemoveAt(index);

            this.OnRemoved(item, index);
            this.pRaiseChangedEvent(item, SortedListChangedType.ItemRemoved);
        }

        /// <summary>
        /// Method which fires when an item is removed from the sorted list.
        /// </summary>
        /// <param name="item">Item removed.</param>
        /// <param name="index">Index where item was removed.</param>
        protected virtual void OnRemoved(T item, int index)
        {
        }

        /// <summary>
        /// Will fire when the list is resorted. However it is not yet
        /// implemented.
        /// </summary>
        protected virtual void OnResorted()
        {
        }

        /// <summary>
        /// Indexer to the list.
        /// </summary>
        /// <param name="index">Index to retrieve. Must be between 0 and length - 1 (inclusive).</param>
        /// <returns>The item at a given index.</returns>
        public T this[int index]
        {
            get
            {
                return _List[index];
            }
            set
            {
                // The setter always throws, including through the non-generic indexer.
                throw new NotSupportedException("Cannot insert at index; must preserve order.");
            }
        }

        /// <summary>
        /// The insert operation is not allowed since it would alter
        /// the user defined order.
        /// </summary>
        /// <param name="index">Index in the list to insert.</param>
        /// <param name="item">Item to insert in the list.</param>
        public void Insert(int index, T item)
        {
            // Position is decided by Comparer only, so this overload and Insert(int, object)
            // always throw.
            throw new NotSupportedException("Cannot insert at index; must preserve order.");
        }

        #endregion

        #region ICollection<T> Members

        /// <summary>
        /// Returns the number of items in the list.
        /// </summary>
        public int Count
        {
            get
            {
                return _List.Count;
            }
        }

        /// <summary>
        /// Search for an item in the list using the IComparer provided.
        /// </summary>
        /// <param name="item">Item to search for.</param>
        public bool Contains(T item)
        {
            return this.IndexOf(item) > -1;
        }

        /// <summary>
        /// Empty the list.
        /// </summary>
        public void Clear()
        {
            // Clearing an empty list raises nothing. The event's Item is default(T).
            if (this.Count > 0)
            {
                _List.Clear();
                this.OnCleared();
                this.pRaiseChangedEvent(default(T), SortedListChangedType.ItemsCleared);
            }
        }

        /// <summary>
        /// Method which fires when the list has been cleared.
        /// </summary>
        protected virtual void OnCleared()
        {
        }

        /// <summary>
        /// Copy the inner list to an array.
        /// </summary>
        /// <param name="array">Destination array, must be defined.</param>
        /// <param name="arrayIndex">Index in destination to start copy.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _List.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Not implemented, always returns false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Enumerator to the sorted ordering of the list.
        /// </summary>
        /// <returns>Sorted order enumerator.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerator to the sorted ordering of the list.
        /// </summary>
        /// <returns>Sorted order enumerator.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)_List).CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return ((System.Collections.ICollection)_List).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((System.Collections.ICollection)_List).SyncRoot; }
        }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            // Any instance of T, including a type derived from T, is added as one item.
            // A null value throws on GetType.
            if (value is T)
            {
                this.Add((T)value);
            }
            else if (value is System.Collections.ICollection)
            {
                // Each element is cast to T. A bad element throws partway through, and the items
                // added before it stay.
                foreach (T item in (System.Collections.ICollection)value)
                {
                    this.Add(item);
                }
            }
            else
            {
                throw new InvalidCastException(string.Format("Objekte vom Typ {0} können nicht hinzugefügt werden.", value.GetType().Name));
            }
            // Add sorts the item in, so this is the last position and not necessarily the new
            // item's index.
            return _List.Count - 1;
        }

        public bool Contains(object value)
        {
            return this.Contains((T)value);
        }

        public int IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        public void Insert(int index, object value)
        {
            this.Insert(index, (T)value);
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public void Remove(object value)
        {
            this.Remove((T)value);
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return _List[index];
            }
            set
            {
                this[index] = (T)value;
            }
        }

        #endregion
        #region OnChanged
        /// <summary>
        /// Is triggered when items are added or removed or changed from the list.
        /// </summary>
        public event SortedListChangedEventHandler SortedListChanged;

        /// <summary>
        /// Is a convenience method that can be called in any operation that modifies the list in order to the notify the subscribers of an examples <see cref="SortedListChanged"/> event.
        /// <remarks>First we check if someone has assigned some events to us and if not we don't do anything!</remarks>
        /// </summary>
        /// <param name="item">The item that triggers the event.</param>
        /// <param name="changedType">What kind of change to notify the subscribes about.</param>
        private void pRaiseChangedEvent(T item, SortedListChangedType changedType)
        {
            if (this.SortedListChanged != null)
                this.SortedListChanged(new SortedListChangedEventArgs<T>(item, changedType));
        }
        #endregion
    }

    /// <summary>
    /// Item is default(T) for ItemsCleared.
    /// </summary>
    public sealed class SortedListChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Holds the type of change that occurred in the list.
        /// </summary>
        public readonly SortedListChangedType ChangedType;
        /// <summary>
        /// Holds the item that, if applicable, was changed.
        /// </summary>
        public readonly T Item;

        /// <summary>
        /// Initializes a new instance of the <see cref="SortedListChangedEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="item">The item that is causing the change event.</param>
        /// <param name="changedType">Type of the changed.</param>
        internal SortedListChangedEventArgs(T item, SortedListChangedType changedType)
        {
            this.ChangedType = changedType;
            this.Item = item;
        }
    }
}
