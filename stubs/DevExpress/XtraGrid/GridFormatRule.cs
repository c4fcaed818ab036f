// Stand-in for DevExpress (not served by any registry): a format rule of a grid view: cells of its column (or of the
// whole row) whose row fits the rule take the rule's appearance.
using System.Collections.ObjectModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridFormatRule
    {
        public string Name { get; set; }
        public GridColumn Column { get; set; }
        public bool ApplyToRow { get; set; }
        public FormatConditionRuleBase Rule { get; set; }
    }

    public class GridFormatRuleCollection : Collection<GridFormatRule>
    {
    }
}
