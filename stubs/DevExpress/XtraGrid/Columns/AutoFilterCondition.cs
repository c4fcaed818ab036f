// Stand-in for DevExpress (not served by any registry): how the text typed into a column's auto-filter cell
// filters: Default and Like (and BeginsWith) keep values starting with it, Contains values holding it, Equals equal values.
namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }
}
