// Stand-in for DevExpress (not served by any registry): a format rule's condition: a criteria expression on the row
// (e.g. "[Status] = 1") and the appearance of the fitting cells.
using DevExpress.Data.Filtering;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public abstract class FormatConditionRuleBase
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class FormatConditionRuleExpression : FormatConditionRuleBase
    {
        public string Expression { get; set; }

        /// <summary> True when the row's values (given by resolve) fit the expression. </summary>
        internal bool pFits(System.Func<string, object> resolve)
        {
            CriteriaOperator criteria = CriteriaOperator.Parse(Expression);
            return !ReferenceEquals(criteria, null) && criteria.Fit(resolve, false);
        }
    }
}
