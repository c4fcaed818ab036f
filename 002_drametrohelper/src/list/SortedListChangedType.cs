namespace drametro.helper.list
{
    /// <summary>
    /// The kinds of change reported for a sorted list.
    /// </summary>
    public enum SortedListChangedType { ItemAdded, ItemRemoved, ItemsCleared, ItemsReSorted }
}
