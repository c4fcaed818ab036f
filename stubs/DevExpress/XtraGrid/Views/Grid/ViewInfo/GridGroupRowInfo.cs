// Stand-in for DevExpress (not served by any registry): what a group row is drawn with: the grouped column, the
// group's value and its text.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridGroupRowInfo : ObjectInfoArgs
    {
        public GridGroupRowInfo(GridColumn column, object editValue, string groupText)
        {
            Column = column;
            EditValue = editValue;
            GroupText = groupText;
        }

        public GridColumn Column { get; }
        public object EditValue { get; }
        public string GroupText { get; set; }
    }
}
