// Stand-in for DevExpress (not served by any registry): check box cells of a grid view and the preview text of its
// records. A click on a cell whose settings are a check box (and that may be edited) toggles it as the opened check
// box editor would: the settings' EditValueChanged is raised, PostEditor (or the next toggle) writes the value into
// the record. The preview text of a record is asked by CalcPreviewText (not drawn here).
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        int _CheckRow;
        GridColumn _CheckColumn;
        bool _CheckValue;

        /// <summary> The height of detail views (kept; there are none). </summary>
        public int DetailHeight { get; set; }

        public event CalcPreviewTextEventHandler CalcPreviewText;

        public string GetRowPreviewDisplayText(int rowHandle)
        {
            var e = new CalcPreviewTextEventArgs(rowHandle, GetRow(rowHandle), "");
            CalcPreviewText?.Invoke(this, e);
            return e.PreviewText;
        }

        internal void pToggleCheckCell(int row, GridColumn column)
        {
            var settings = pCellEdit(row, column) as RepositoryItemCheckEdit;
            if (settings == null || !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return;
            pPostCheckCell();
            _CheckRow = row;
            _CheckColumn = column;
            _CheckValue = !(GetRowCellValue(row, column) is bool value && value);
            settings.pRaiseEditValueChanged(this);
        }

        void pPostCheckCell()
        {
            GridColumn column = _CheckColumn;
            if (column == null) return;
            _CheckColumn = null;
            SetRowCellValue(_CheckRow, column, _CheckValue);
        }
    }

    public delegate void CalcPreviewTextEventHandler(object sender, CalcPreviewTextEventArgs e);

    public class CalcPreviewTextEventArgs : EventArgs
    {
        public CalcPreviewTextEventArgs(int rowHandle, object row, string previewText)
        {
            RowHandle = rowHandle;
            Row = row;
            PreviewText = previewText;
        }

        public int RowHandle { get; }
        public object Row { get; }
        public string PreviewText { get; set; }
    }
}
