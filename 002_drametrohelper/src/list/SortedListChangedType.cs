#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// The kinds of change reported for a sorted list. ItemDeleted is the name some callers read
    /// for ItemRemoved.
    /// </summary>
    public enum SortedListChangedType { ItemAdded, ItemRemoved, ItemsCleared, ItemsReSorted, ItemDeleted = ItemRemoved }
}
