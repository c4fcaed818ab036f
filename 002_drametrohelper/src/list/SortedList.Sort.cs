using System.Collections.Generic;
using System.Linq;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    public partial class SortedList<T>
    {
        /// <summary>
        /// Restores the order after items changed the values the Comparer reads. Items the Comparer
        /// rates equal keep their order.
        /// </summary>
        public void Sort()
        {
            List<T> sorted = _List.OrderBy(item => item, this.Comparer ?? Comparer<T>.Default).ToList();
            _List.Clear();
            _List.AddRange(sorted);
            this.OnResorted();
            this.pRaiseChangedEvent(default(T), SortedListChangedType.ItemsReSorted);
        }
    }
}
