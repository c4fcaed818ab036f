// Stand-in for DevExpress (not served by any registry): the filter of a column: the value typed into its auto-filter
// cell and the criteria made of it; empty: no filter.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraGrid.Columns
{
    public class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();

        public ColumnFilterInfo()
        {
        }

        public ColumnFilterInfo(CriteriaOperator filterCriteria, object value)
        {
            FilterCriteria = filterCriteria;
            Value = value;
        }

        public CriteriaOperator FilterCriteria { get; }

        public object Value { get; }

        public string FilterString { get { return CriteriaOperator.ToString(FilterCriteria); } }
    }
}
