// Stand-in for DevExpress (not served by any registry): the rows of a grid view: the records of the data source
// that fit the view's filter (ActiveFilterCriteria and the values typed into the auto-filter row, whose cell opens a
// text editor), the focused and selected row (FocusedRowChanged), columns made from the data source, text export;
// row styles, format rules and the row indicator while drawing. Rows are not sorted and not grouped here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        List<object> _Rows;
        object _ObservedList;
        CriteriaOperator _ActiveFilterCriteria;
        TextEdit _ActiveEditor;
        GridColumn _EditorColumn;
        int _TopRowIndex;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        /// <summary> Raised when the filter (ActiveFilterCriteria or an auto-filter value) changed. </summary>
        public event EventHandler ColumnFilterChanged;
        /// <summary> Group rows are to be drawn; rows are not grouped here, so never. </summary>
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        /// <summary> A context menu of the view is to show; the view shows none here, so never. </summary>
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowStyleEventHandler RowStyle;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event EventHandler ShownEditor;
        public event MouseEventHandler MouseWheel;

        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        /// <summary> The colours the view draws with. </summary>
        public GridViewAppearances PaintAppearance { get; } = pDefaultPaintAppearance();
        public GridFormatRuleCollection FormatRules { get; } = new GridFormatRuleCollection();
        /// <summary> The width of the indicator column left of the rows; 0 or less: none. </summary>
        public int IndicatorWidth { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }

        static GridViewAppearances pDefaultPaintAppearance()
        {
            var appearances = new GridViewAppearances();
            appearances.Row.BackColor = Color.White;
            appearances.FocusedRow.BackColor = Color.FromArgb(204, 224, 255);
            return appearances;
        }

        #region rows and filter

        /// <summary> The shown rows, read again after a change of the data source, its list or the filter. </summary>
        internal List<object> pRows
        {
            get
            {
                if (_Rows != null) return _Rows;
                IList list = GridControl?.pList;
                pObserve(list);
                CriteriaOperator filter = pFilter;
                _Rows = list == null ? new List<object>()
                    : list.Cast<object>().Where(row => ReferenceEquals(filter, null) || filter.Fit(name => pValue(row, name), false)).ToList();
                return _Rows;
            }
        }

        CriteriaOperator pFilter
        {
            get { return CriteriaOperator.And(new[] { _ActiveFilterCriteria }.Concat(Columns.Select(c => c.FilterInfo.FilterCriteria))); }
        }

        /// <summary> The list's changes make the rows be read again. </summary>
        void pObserve(object list)
        {
            if (ReferenceEquals(list, _ObservedList)) return;
            if (_ObservedList is IBindingList oldBinding) oldBinding.ListChanged -= pListChanged;
            if (_ObservedList is XPDataView oldView) oldView.ListChanged -= pListChanged;
            _ObservedList = list;
            if (list is IBindingList binding) binding.ListChanged += pListChanged;
            if (list is XPDataView view) view.ListChanged += pListChanged;
        }

        void pListChanged(object sender, ListChangedEventArgs e)
        {
            _Rows = null;
            pCheckRowCount();
            GridControl?.Invalidate();
        }

        /// <summary> The value of a field of a row (a record, a persistent object, any object); null if it has none. </summary>
        internal static object pValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            try { return CriteriaEvaluator.GetPathValue(row, fieldName); }
            catch (Exception) { return null; }
        }

        /// <summary> The view's own filter besides the auto-filter values; setting it filters the rows again. </summary>
        public CriteriaOperator ActiveFilterCriteria
        {
            get { return _ActiveFilterCriteria; }
            set
            {
                _ActiveFilterCriteria = value;
                pFilterChanged();
            }
        }

        /// <summary> Drops every auto-filter value. </summary>
        public void ClearColumnsFilter()
        {
            if (Columns.All(c => c.FilterInfo == ColumnFilterInfo.Empty)) return;
            foreach (GridColumn column in Columns) column.FilterInfo = ColumnFilterInfo.Empty;
            if (_ActiveEditor != null) _ActiveEditor.EditValue = null;
            pFilterChanged();
        }

        /// <summary> The text typed into the column's auto-filter cell: a criteria by the column's condition. </summary>
        void pSetAutoFilterValue(GridColumn column, object value)
        {
            string text = value?.ToString() ?? "";
            ColumnFilterInfo info = ColumnFilterInfo.Empty;
            if (text.Length > 0)
            {
                var property = new OperandProperty(column.FieldName);
                CriteriaOperator criteria;
                switch (column.OptionsFilter.AutoFilterCondition)
                {
                    case AutoFilterCondition.Equals: criteria = new BinaryOperator(column.FieldName, text); break;
                    case AutoFilterCondition.Contains: criteria = new FunctionOperator("Like", property, new OperandValue("%" + pEscapeLike(text) + "%")); break;
                    case AutoFilterCondition.EndsWith: criteria = new FunctionOperator("Like", property, new OperandValue("%" + pEscapeLike(text))); break;
                    default: criteria = new FunctionOperator("Like", property, new OperandValue(pEscapeLike(text) + "%")); break;
                }
                info = new ColumnFilterInfo(criteria, text);
            }
            if (Equals(info.Value, column.FilterInfo.Value)) return;
            column.FilterInfo = info;
            pFilterChanged();
        }

        static string pEscapeLike(string text)
        {
            return text.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary> Filters again; the focused record keeps the focus if it is still shown, else the first row gets it. </summary>
        void pFilterChanged()
        {
            object focused = GetRow(FocusedRowHandle);
            _Rows = null;
            pCheckRowCount();
            if (_FocusedRowHandle != GridControl.AutoFilterRowHandle)
            {
                int index = focused == null ? -1 : pRows.IndexOf(focused);
                if (index < 0) index = RowCount > 0 ? 0 : -1;
                if (index != _FocusedRowHandle || GetRow(index) != focused) pMoveFocus(index);
            }
            GridControl?.Invalidate();
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }

        void pMoveFocus(int rowHandle)
        {
            int previous = FocusedRowHandle;
            _FocusedRowHandle = rowHandle;
            FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(rowHandle, GetRow(rowHandle)));
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, FocusedRowHandle));
        }

        public int DataRowCount { get { return RowCount; } }

        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount;
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return IsDataRow(rowHandle);
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        /// <summary> The selection is the focused record. </summary>
        public bool IsRowSelected(int rowHandle)
        {
            return IsDataRow(rowHandle) && rowHandle == FocusedRowHandle;
        }

        public int[] GetSelectedRows()
        {
            return IsDataRow(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            if (rowHandle == GridControl.AutoFilterRowHandle) return column?.FilterInfo.Value;
            return pValue(GetRow(rowHandle), fieldName);
        }

        /// <summary> The text the cell shows (of the auto-filter row: the typed text). </summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return column.DisplayFormat.GetDisplayText(GetRowCellValue(rowHandle, column));
        }

        public int TopRowIndex
        {
            get { return _TopRowIndex; }
            set
            {
                _TopRowIndex = Math.Max(0, Math.Min(value, RowCount - 1));
                HideEditor();
                GridControl?.Invalidate();
            }
        }

        #endregion

        #region auto-filter editor

        /// <summary> The editor open in the auto-filter row; null if none is. </summary>
        public BaseEdit ActiveEditor { get { return _ActiveEditor; } }

        public bool IsEditorFocused { get { return _ActiveEditor != null && _ActiveEditor.ContainsFocus; } }

        /// <summary> Opens a text editor in the focused cell of the auto-filter row; typing in it filters the rows. </summary>
        public void ShowEditor()
        {
            if (FocusedRowHandle != GridControl.AutoFilterRowHandle || FocusedColumn == null || GridControl == null) return;
            if (_ActiveEditor != null && _EditorColumn != FocusedColumn) HideEditor();
            if (_ActiveEditor == null)
            {
                GridCellInfo cell = GetViewInfo().GetGridCellInfo(GridControl.AutoFilterRowHandle, FocusedColumn);
                if (cell == null) return;
                GridColumn column = FocusedColumn;
                var editor = new TextEdit { Bounds = cell.Bounds, BorderStyle = System.Windows.Forms.BorderStyle.None };
                editor.EditValue = column.FilterInfo.Value;
                editor.EditValueChanged += (s, e) => pSetAutoFilterValue(column, editor.Text);
                editor.KeyDown += (s, e) => GridControl?.pRaiseEditorKeyDown(e);
                _ActiveEditor = editor;
                _EditorColumn = column;
                GridControl.Controls.Add(editor);
                ShownEditor?.Invoke(this, EventArgs.Empty);
            }
            _ActiveEditor.Focus();
        }

        public void HideEditor()
        {
            TextEdit editor = _ActiveEditor;
            if (editor == null) return;
            _ActiveEditor = null;
            _EditorColumn = null;
            editor.Parent?.Controls.Remove(editor);
            editor.Dispose();
        }

        #endregion

        #region columns

        /// <summary> A visible column for each field of the data source. </summary>
        public void PopulateColumns()
        {
            IList list = GridControl?.pList;
            PropertyDescriptorCollection properties = list is ITypedList typed ? typed.GetItemProperties(null)
                : list != null && list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : PropertyDescriptorCollection.Empty;
            Columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor property in properties)
                Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.Name, Name = "col" + property.Name, VisibleIndex = index++ });
        }

        /// <summary> Each visible column as wide as its caption and the texts of its cells. </summary>
        public void BestFitColumns()
        {
            if (GridControl == null) return;
            int rows = OptionsView.BestFitMaxRowCount > 0 ? Math.Min(RowCount, OptionsView.BestFitMaxRowCount) : RowCount;
            foreach (GridColumn column in VisibleColumns)
            {
                if (column.OptionsColumn.FixedWidth) continue;
                int width = TextRenderer.MeasureText(column.Caption ?? "", GridControl.Font).Width;
                for (int row = 0; row < rows; row++)
                    width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(row, column), GridControl.Font).Width);
                column.Width = Math.Max(column.MinWidth, width + 12);
            }
            GridControl.Invalidate();
        }

        public void BeginUpdate()
        {
            GridControl?.BeginUpdate();
        }

        public void EndUpdate()
        {
            GridControl?.EndUpdate();
        }

        #endregion

        #region layout and drawing

        internal int pIndicatorOffset { get { return OptionsView.ShowIndicator && IndicatorWidth > 0 ? IndicatorWidth : 0; } }

        /// <summary> The top of the row: below the header row and the auto-filter row, as scrolled by TopRowIndex. </summary>
        internal int pRowTop(int rowHandle)
        {
            int header = OptionsView.ShowColumnHeaders ? 1 : 0;
            if (rowHandle == GridControl.AutoFilterRowHandle) return RowHeight * header;
            return RowHeight * (header + (OptionsView.ShowAutoFilterRow ? 1 : 0) + rowHandle - _TopRowIndex);
        }

        void pPaintIndicator(GraphicsCache cache, int rowHandle)
        {
            if (pIndicatorOffset == 0) return;
            var e = new RowIndicatorCustomDrawEventArgs(cache, rowHandle, new Rectangle(0, pRowTop(rowHandle), pIndicatorOffset, RowHeight));
            CustomDrawRowIndicator?.Invoke(this, e);
            if (!e.Handled) cache.FillRectangle(SystemBrushes.Control, e.Bounds);
        }

        /// <summary> The appearance RowStyle handlers give the row. </summary>
        AppearanceObject pRowStyle(int rowHandle)
        {
            var e = new RowStyleEventArgs(rowHandle, new AppearanceObject());
            RowStyle?.Invoke(this, e);
            return e.Appearance;
        }

        /// <summary> The cell's appearance: the column's font and colour, the row style, the fitting format rules. </summary>
        void pApplyCellStyle(AppearanceObject appearance, AppearanceObject rowStyle, int rowHandle, GridColumn column)
        {
            if (column.AppearanceCell.Options.UseFont) appearance.Font = column.AppearanceCell.Font;
            if (column.AppearanceCell.Options.UseForeColor) appearance.ForeColor = column.AppearanceCell.ForeColor;
            if (rowStyle.Options.UseBackColor) appearance.BackColor = rowStyle.BackColor;
            if (!IsDataRow(rowHandle)) return;
            object row = GetRow(rowHandle);
            foreach (GridFormatRule rule in FormatRules)
            {
                if (!rule.ApplyToRow && rule.Column != column || !(rule.Rule is FormatConditionRuleExpression expression)) continue;
                if (expression.Appearance.Options.UseBackColor && expression.pFits(name => pValue(row, name))) appearance.BackColor = expression.Appearance.BackColor;
            }
        }

        /// <summary> The visible columns' captions, then each row's cell texts, separated by the separator, a line each. </summary>
        internal string pExportText(string separator)
        {
            List<GridColumn> columns = VisibleColumns;
            var text = new StringBuilder();
            if (OptionsView.ShowColumnHeaders) text.Append(string.Join(separator, columns.Select(c => c.Caption ?? c.FieldName))).Append("\r\n");
            for (int row = 0; row < RowCount; row++)
                text.Append(string.Join(separator, columns.Select(c => GetRowCellDisplayText(row, c)))).Append("\r\n");
            return text.ToString();
        }

        internal void pRaiseMouseWheel(MouseEventArgs e)
        {
            MouseWheel?.Invoke(this, e);
        }

        #endregion
    }
}
