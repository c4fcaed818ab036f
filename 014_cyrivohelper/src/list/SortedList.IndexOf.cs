using System.Collections.Generic;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    public partial class SortedList<T>
    {
        /// <summary>
        /// Position of the item itself, or -1. The Comparer finds the run of items it rates equal,
        /// Equals picks the item within that run.
        /// </summary>
        public int IndexOf(T item)
        {
            IComparer<T> comparer = this.Comparer ?? Comparer<T>.Default;
            int index = _List.BinarySearch(item, comparer);
            if (index < 0)
                return -1;
            // BinarySearch may land anywhere in the run, so walk back to its start.
            while (index > 0 && comparer.Compare(_List[index - 1], item) == 0)
                index--;
            for (; index < _List.Count && comparer.Compare(_List[index], item) == 0; index++)
            {
                if (EqualityComparer<T>.Default.Equals(_List[index], item))
                    return index;
            }
            return -1;
        }
    }
}
