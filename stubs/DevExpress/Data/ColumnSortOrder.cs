// Stand-in for DevExpress (not served by any registry): the direction a column sorts in.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
