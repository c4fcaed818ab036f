// Stand-in for DevExpress (not served by any registry): a change of a collection (an element added or removed).
using System;
using System.ComponentModel;

namespace DevExpress.Utils
{
    public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedEventArgs<T> e);

    public class CollectionChangedEventArgs<T> : EventArgs
    {
        public CollectionChangedEventArgs(CollectionChangedAction action, T element)
        {
            Action = action;
            Element = element;
        }

        public CollectionChangedAction Action { get; }
        public T Element { get; }
    }

    public enum CollectionChangedAction { Add, Remove, Changed, EndBatchUpdate }
}
