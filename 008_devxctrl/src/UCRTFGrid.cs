/*
 * A user control that shows a DevExpress grid sized to its rows, where cells using the default
 * rich-text repository get no in-place editor; a single RichEditControl is instead laid over the
 * focused cell, loaded with the cell value, and writes each edit back as RTF or plain text. Focus
 * changes, sorting, mouse wheel, auto-resizing and text edits all re-position that overlay through
 * pOverlayRTFControl. Derived classes add columns and per-cell repositories through protected
 * members, with the designer's "Order" column kept at collection index 0. The control's height
 * follows the grid's height, and the disposal flags let handlers that fire during teardown return
 * early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Portable;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using cyrivo.fso;
using cyrivo.helper;
using System.Windows.Forms;
using cyrivo.repository;

namespace devx.ctrl
{
    public class UCRTFGrid : XtraUserControl, IRTFToolBarClient
    {
        /// <summary>
        /// Its OnAutoResizing callback is pOverlayRTFControl, so the overlay follows the cell
        /// whenever the helper resizes the grid.
        /// </summary>
        GridAutoResizeHelper                    _GridAutoResizeHelper;
        bool                                    _Disposed;
        /// <summary>
        /// True only while pDispose runs, so handlers fired by clearing DataSource during teardown
        /// return early.
        /// </summary>
        bool                                    _Disposing;
        GridColumnsObserver                     _GridColumnsWidthObserver;
        /// <summary>
        /// With _RowHandleByMouse, this is the spin-edit cell under the mouse; -1 and null mean
        /// there is none.
        /// </summary>
        DevExpress.XtraGrid.Columns.GridColumn  _ColumnByMouse;
        HookPopUpLocation                       _HookPopUpLocation;
        DevExpress.XtraGrid.Columns.GridColumn  _LastFocusedColumn;
        FocusChangedEventHandler                _FocusChanged;
        /// <summary>
        /// Set while pSetPlainOrRTFText loads the overlay, so the TextChanged handler does not
        /// write the loaded value straight back into the cell.
        /// </summary>
        bool                                    _DoNotResponseRtfText;
        /// <summary>
        /// The hit info and button of the last mouse-down on a rich, text or memo cell; null when
        /// the press was elsewhere.
        /// </summary>
        Tuple<GridHitInfo, MouseButtons>        _MouseDownInfo;
        GridCellFocusRectangle                  _GridCellFocusRectangle;
        int                                     _RowHandleByMouse = -1;
        int                                     _LastFocusedRow = GridControl.InvalidRowHandle;
        RTFGridUpdateUICmdAdapter               _RTFGridUpdateUICmdAdapter;

        IContainer                              components;
        GridControl                             _GridControl;
        GridView                                _GridView;
        RepositoryItemTextEdit                  _RepositoryItemOrder;
        DevExpress.XtraGrid.Columns.GridColumn  Order;
        RichEditControl                         _RichEditControl;

        /// <summary>
        /// InitializeComponent must run first because every wiring step below needs _GridControl,
        /// _GridView and _RichEditControl, and in the designer the control stops after building its
        /// children.
        /// </summary>
        public UCRTFGrid()
        {
            InitializeComponent();
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            _GridAutoResizeHelper = new GridAutoResizeHelper(_GridControl) { OnAutoResizing = pOverlayRTFControl };
            pCreateDefaultRepository();
            pDelegateFocusedCellChanged();
            pDelegateCaretPositionPerMouseUp();
            pDelegateCustomRowCellEdit();
            pDelegateRTFControlMouseWheel();
            pDelegateRTFTextChanged();
            pInitializeGridCellFocusRectangle();
        }

        /// <summary>
        /// pDispose releases the helpers here; the later base.Dispose() reaches the Dispose(bool)
        /// override, whose own pDispose call returns at once because _Disposed is already set.
        /// </summary>
        public void Dispose()
        {
            pDispose(true);
            base.Dispose();
        }

        /// <summary>
        /// Runs its body once, guarded by _Disposed. The finally block makes base.Dispose run and
        /// _Disposing reset even if one helper's Dispose throws.
        /// </summary>
        void pDispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    _Disposing = true;
                    if (disposing)
                    {
                        if (_GridAutoResizeHelper != null) _GridAutoResizeHelper.Dispose();
                        _GridAutoResizeHelper = null;
                        // Unbinding can move focus; pFocusChanged sees _Disposing and returns
                        // instead of touching the overlay.
                        _GridControl.DataSource = null;
                        if (_RTFGridUpdateUICmdAdapter != null)
                        {
                            _RTFGridUpdateUICmdAdapter.Dispose();
                            _RTFGridUpdateUICmdAdapter = null;
                        }
                        if (_GridCellFocusRectangle != null) _GridCellFocusRectangle.Dispose(); 
                        _GridCellFocusRectangle = null;
                        if (_HookPopUpLocation != null) _HookPopUpLocation.Dispose();
                        _HookPopUpLocation = null;
                        if (_GridColumnsWidthObserver != null) _GridColumnsWidthObserver.Dispose();
                        _GridColumnsWidthObserver = null;
                    }
                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                    _Disposing = false;
                }
            }
        }

        public object DataSource
        {
            get { return _GridControl.DataSource; }
            set
            {
                // The handler is detached while the grid is rebound and reattached afterwards,
                // which also keeps repeated sets from attaching it twice. Assigning null first
                // forces a full rebind even when the same source is passed again.
                _GridView.EndSorting -= pGridViewEndSorting;
                _GridControl.DataSource = null;
                _GridControl.DataSource = value;
                ColumnsWidthObserver.Arrange();
                _GridView.EndSorting += pGridViewEndSorting;
            }
        }

        /// <summary>
        /// BeginUpdate/EndUpdate batch the refresh into one redraw; the height is then synced, and
        /// the focus logic reloads the overlay from the refreshed cell value.
        /// </summary>
        public void RefreshDataSource()
        {
            _GridControl.BeginUpdate();
            _GridView.RefreshData();
            _GridControl.EndUpdate();
            pSetThisHeight();
            pFocusChanged();
        }

        protected GridView MainView
        {
            get { return _GridControl.MainView as GridView; }
        }

        protected GridControl GridControl
        {
            get { return _GridControl; }
        }

        /// <summary>
        /// FieldName, Name and Caption all take the given name, so the column binds to a property
        /// of that name. VisibleIndex equal to the current visible count places it at the right
        /// end.
        /// </summary>
        protected GridColumn AddColumn(string name)
        {
            var col = new GridColumn();
            _GridView.Columns.Add(col);
            col.FieldName = col.Name = name;
            col.Caption = name;
            col.MinWidth = 4;
            col.OptionsColumn.AllowGroup = DefaultBoolean.False;
            col.OptionsColumn.AllowSort = DefaultBoolean.False;
            col.OptionsColumn.AllowShowHide = false;
            col.OptionsFilter.AllowFilter = false;
            col.Visible = true;
            col.VisibleIndex = _GridView.VisibleColumns.Count;
            return col;
        }

        protected void ReNameColumnCaption(string colName, string caption)
        {
            _GridView.Columns[colName].Caption = caption;
        }

        /// <summary>
        /// The +1 skips the designer's Order column at index 0, e.g. index 0 renames Columns[1],
        /// the first column added through AddColumn.
        /// </summary>
        protected void ReNameColumnCaption(int index, string caption)
        {
            _GridView.Columns[index + 1].Caption = caption;
        }

        protected void RemoveColumn(int index)
        {
            // Same +1 shift as the caption overload: index 0 removes the first added column, never
            // Order.
            _GridView.Columns.RemoveAt(index + 1);
        }

        protected void RemoveColumn(string colName)
        {
            _GridView.Columns.Remove(_GridView.Columns[colName]);
        }

        [Browsable(false)]
        public int ColumnCount
        {
            // Subtracts 1 so the Order column is not counted; with Order and two added columns
            // this returns 2.
            get { return _GridView.Columns.Count - 1; }
        }

        protected DevExpress.XtraGrid.Columns.GridColumn GetColumn(string colName)
        {
            return _GridView.Columns[colName];
        }

        protected GridColumn GetFocusedColumn()
        {
            return _GridView.FocusedColumn;
        }

        [Browsable(false)]
        public GridColumnsObserver ColumnsWidthObserver
        {
            get
            {
                // Created on first access and kept until disposal.
                if (_GridColumnsWidthObserver == null) _GridColumnsWidthObserver = new GridColumnsObserver(_GridView);
                return _GridColumnsWidthObserver;
            }
        }
        
        /// <summary>
        /// Measures the row through Columns[1], the first column after Order. Returns -1 for an
        /// empty grid or invalid handle; a cell with no laid-out info gives an empty rectangle, so
        /// the height is 0.
        /// </summary>
        public int GetRowHeight(int rowHandle)
        {
            if (_GridView.RowCount == 0 || rowHandle == GridControl.InvalidRowHandle) return -1;
            return pGetCellRect(rowHandle, _GridView.Columns[1]).Height;
        }

        public int RowCount
        {
            get { return _GridView.RowCount; }
        }

        public object GetRow(int rowHandle)
        {
            return _GridView.GetRow(rowHandle);
        }

        public int FocusedRowHandle
        {
            get { return _GridView.FocusedRowHandle; }
            set
            {
                _GridView.FocusedRowHandle = value;
                // Hands keyboard focus to the overlay when it can be selected, i.e. when it is
                // visible and enabled.
                if (_RichEditControl.CanSelect) _RichEditControl.Select();
            }
        }

        protected RepositoryItemRichTextEdit DefaultRepository 
        {
            // Found by the name given in pCreateDefaultRepository.
            get { return (RepositoryItemRichTextEdit)_GridControl.RepositoryItems["RTFRepository"]; }
        }

        void pCreateDefaultRepository()
        {
            // MaxHeight caps how tall auto-height rows can grow for this editor, and Buffered
            // firing batches edit-value notifications.
            var repository = new RepositoryItemRichTextEdit()
            {
                Name = "RTFRepository", MaxHeight = 500,
                ShowCaretInReadOnly = false, EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered,
                BorderStyle = BorderStyles.NoBorder
            };
            repository.Appearance.Options.UseFont = true;
            repository.OptionsVerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
            _GridControl.RepositoryItems.Add(repository);
            pDelegateShowingEditor();
        }

        void pDelegateShowingEditor()
        {
            _GridView.ShowingEditor += (sender, e) =>
            {
                // Any cell whose repository is the default rich-text item gets no grid editor; the
                // overlay RichEditControl edits it instead.
                e.Cancel = DefaultRepository.Equals(pGetFocusedCellRepository());
            };
        }

        /// <summary>
        /// Every repository gets the popup hook and the PostEditor handler; the spin, check and
        /// combo hooks act only when the item is of their type.
        /// </summary>
        protected void AddRepository(RepositoryItem repository)
        {
            pHookSpinEdit(repository);
            pHookCheckEdit(repository);
            pHookComboBox(repository);
            pHookPopUpBase(repository);
            pDelegateRepositoryEditValueChanged(repository);
            _GridControl.RepositoryItems.Add(repository);
        }

        void pHookSpinEdit(RepositoryItem repository)
        {
            // Each spin repository passed in attaches another MouseMove and CustomDrawCell pair to
            // the whole view.
            if (repository is RepositoryItemSpinEdit)
            {
                pDelegateSpinMouseMove();
                pDelegateSpinCustomDrawCell();
            }
        }

        void pDelegateSpinMouseMove()
        {
            // Records which spin-edit cell the cursor is over and invalidates the whole view on
            // each move, so the hover drawing follows the mouse.
            _GridView.MouseMove += (sender, e) =>
            {
                var hit = _GridView.CalcHitInfo(e.Location);
                if (hit.InRowCell && pGetCellRepository(hit.RowHandle, hit.Column) is RepositoryItemSpinEdit)
                {
                    _RowHandleByMouse = hit.RowHandle;
                    _ColumnByMouse = hit.Column;
                }
                else
                {
                    _RowHandleByMouse = -1;
                    _ColumnByMouse = null;
                }
                _GridView.Invalidate();
            };
        }

        void pDelegateSpinCustomDrawCell()
        {
            _GridView.CustomDrawCell += (sender, e) =>
            {
                if (e.RowHandle == _RowHandleByMouse && e.Column == _ColumnByMouse &&
                    pGetCellRepository(_RowHandleByMouse, _ColumnByMouse) is RepositoryItemSpinEdit)
                {
                    // The focused cell is left to default drawing; only the hovered, unfocused
                    // spin cell is painted here.
                    if (e.RowHandle != _GridView.FocusedRowHandle || e.Column != _GridView.FocusedColumn)
                    {
                        var cell = (GridCellInfo)e.Cell;
                        var editor = cell.ViewInfo as BaseSpinEditViewInfo;
                        // The cell's cached view info is cloned so the offset, detail level and
                        // alignment changes below stay off the grid's own copy.
                        editor = (BaseSpinEditViewInfo)editor.Clone();
                        if (!cell.CellValueRect.IsEmpty)
                        {
                            // Moves the clone to the cell's value area; an empty rectangle leaves
                            // it where it is.
                            editor.Offset(cell.CellValueRect.Location);
                        }
                        editor.SetDisplayText(e.DisplayText);
                        // Full detail level makes the painter draw the whole editor rather than
                        // text alone, and Handled stops the grid's own drawing of the cell.
                        editor.DetailLevel = DetailLevel.Full;
                        editor.CalcViewInfo(e.Graphics);
                        editor.PaintAppearance.TextOptions.HAlignment = HorzAlignment.Center;
                        editor.UpdatePaintAppearance();
                        editor.Painter.Draw(new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(editor, e.Cache, editor.Bounds));
                        e.Handled = true;
                    }
                }
            };
        }

        void pHookCheckEdit(RepositoryItem repository)
        {
            if (repository is RepositoryItemCheckEdit)
            {
                pDelegateMouseDown(repository);
            }
        }

        void pDelegateMouseDown(RepositoryItem repository)
        {
            repository.MouseDown += (s, e) =>
            {
                RepositoryItemCheckEdit checkEdit = s as RepositoryItemCheckEdit;
                if (checkEdit == null) return;
            };
        }

        void pHookComboBox(RepositoryItem repository)
        {
            RepositoryItemComboBox comboBox = repository as RepositoryItemComboBox;
            if (comboBox == null) return;
            // Pressing Delete in the combo editor sets its value to null.
            comboBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Delete)
                {
                    (sender as BaseEdit).EditValue = null;
                }
            };
        }

        void pHookPopUpBase(RepositoryItem repository)
        {
            // One HookPopUpLocation is shared by all repositories: built around the first one,
            // with later ones added to it.
            if (_HookPopUpLocation == null)
                _HookPopUpLocation = new HookPopUpLocation(repository);
            else
                _HookPopUpLocation.AddRepository(repository);
        }

        void pDelegateRepositoryEditValueChanged(RepositoryItem repositoryItem)
        {
            repositoryItem.EditValueChanged += (sender, e) =>
            {
                // Posts the editor value to the data source on every change instead of waiting for
                // the editor to close.
                this.MainView.PostEditor();
            };
        }

        RepositoryItem pGetFocusedCellRepository()
        {
            return pGetCellRepository(_GridView.FocusedRowHandle, _GridView.FocusedColumn);
        }

        /// <summary>
        /// Uses the editor from the grid's view info when the cell is laid out; otherwise asks
        /// OnCustomCellRepository, starting from a null item.
        /// </summary>
        RepositoryItem pGetCellRepository(int rowHandle, GridColumn column)
        {
            var gridCellInfo = GetGridCellInfo(rowHandle, column);
            if (gridCellInfo != null) return gridCellInfo.Editor;
            var customCellRepositoryArg = new CustomCellRepositoryArg(rowHandle, column, null);
            OnCustomCellRepository(customCellRepositoryArg);
            return customCellRepositoryArg.RepositoryItem;
        }

        protected GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            return ((GridViewInfo)_GridView.GetViewInfo()).GetGridCellInfo(rowHandle, column);
        }

        void pDelegateCustomRowCellEdit()
        {
            // Lets OnCustomCellRepository choose the editor per cell, starting from the column's
            // item in e.RepositoryItem.
            _GridView.CustomRowCellEdit += (sender, e) =>
            {
                var customCellRepositoryArg = new CustomCellRepositoryArg(e.RowHandle, e.Column, e.RepositoryItem);
                OnCustomCellRepository(customCellRepositoryArg);
                e.RepositoryItem = customCellRepositoryArg.RepositoryItem;
            };
        }

        /// <summary>
        /// The base implementation ignores the incoming item and returns DefaultRepository, so
        /// without an override every cell, Order included, uses the rich-text editor and the
        /// overlay.
        /// </summary>
        protected virtual void OnCustomCellRepository(CustomCellRepositoryArg arg)
        {
            arg.RepositoryItem = this.DefaultRepository;
        }

        void pDelegateFocusedCellChanged()
        {
            _GridView.FocusedRowObjectChanged += (s, e) => { pFocusChanged(); };
            _GridView.FocusedColumnChanged += (s, e) => { pFocusChanged(); };
        }

        void pFocusChanged()
        {
            // Returns while disposing or unbound. The public event is raised before the overlay is
            // refreshed for the new cell.
            if (_Disposed || _Disposing || Disposing || DataSource == null) return;
            _LastFocusedRow = _GridView.FocusedRowHandle;
            _LastFocusedColumn = _GridView.FocusedColumn;
            pOnFocusedCellChanged(new FocusChangedEventArgs(_GridView.FocusedRowHandle, _GridView.FocusedColumn));
            pShowHideRTFEditor();
        }

        public event FocusChangedEventHandler FocusChanged
        {
            add { _FocusChanged += value; }
            remove { _FocusChanged -= value; }
        }

        void pOnFocusedCellChanged(FocusChangedEventArgs e)
        {
            // The sender passed to subscribers is the inner GridControl, not this user control.
            if (_FocusChanged != null && !_Disposed) _FocusChanged(_GridControl, e);
        }

        void pDelegateRTFTextChanged()
        {
            _RichEditControl.TextChanged += (sender, e) =>
            {
                // Writes back only for a real focused rich-text cell and not while
                // pSetPlainOrRTFText is loading text. The overlay and height are then resynced
                // because the new value can change the auto row height.
                if (_Disposed || _DoNotResponseRtfText || _GridView.FocusedRowHandle == GridControl.InvalidRowHandle ||
                    _GridView.FocusedColumn == null || !pIsRTFCell()) return;
                _GridView.SetRowCellValue(_GridView.FocusedRowHandle, _GridView.FocusedColumn, pGetPlainOrRtfText());
                pOverlayRTFControl();
                pSetThisHeight();
            };
        }

        /// <summary>
        /// Whitespace-only content is stored as "", e.g. " \n" yields ""; otherwise the untrimmed
        /// RtfText is stored.
        /// </summary>
        string pGetPlainOrRtfText()
        {
            var text = cyrivo.helper.String.IfNull(_RichEditControl.Text).Trim();
            if (text != "") return _RichEditControl.RtfText;
            return text;
        }

        bool pIsRTFCell()
        {
            if (_GridView.FocusedColumn == null || _GridView.FocusedRowHandle == GridControl.InvalidRowHandle) return false;
            var repository = pGetFocusedCellRepository();
            if (repository == null) return false;
            // Exact type match: a subclass of RepositoryItemRichTextEdit does not count as an RTF
            // cell.
            return typeof(RepositoryItemRichTextEdit).Equals(repository.GetType());
        }

        protected override void OnResize(EventArgs e)
        {
            // While bound, the control grows to the grid's height instead of taking a smaller
            // size. Setting Height re-enters OnResize, which then reaches base.OnResize because
            // the heights match.
            if(!_Disposed && _GridControl.DataSource != null && this.Height < _GridControl.Height)
            {
                this.Height = _GridControl.Height;
            }
            else base.OnResize(e);            
        }

        void pSetThisHeight()
        {
            if (_Disposed || _Disposing) return;
            if (_GridControl.DataSource == null) return;
            if (this.Height != _GridControl.Height) this.Height = _GridControl.Height;
        }

        void pShowHideRTFEditor()
        {
            // Hiding first leaves the overlay hidden for any non-RTF cell. Text is loaded before
            // showing so the overlay appears with the new cell's content.
            pDisableEditor();
            if (!pIsRTFCell()) return;
            pSetPlainOrRTFText();
            pOverlayRTFControl();
            pEnableEditor();
        }

        void pEnableEditor()
        {
            _RichEditControl.ReadOnly = false;
            _RichEditControl.Visible = true;
        }

        void pDisableEditor()
        {
            _RichEditControl.Visible = false;
            _RichEditControl.ReadOnly = true;
        }

        void pSetPlainOrRTFText()
        {
            string text = cyrivo.helper.String.IfNull(_GridView.FocusedValue);
            try
            {
                _DoNotResponseRtfText = true;
                // Values starting with the RTF header are loaded as RTF; anything else, including
                // "" for null, is loaded as plain text.
                if (text.StartsWith("{\\rtf1\\"))
                {
                    _RichEditControl.RtfText = text;
                }
                else _RichEditControl.Text = text;
            }
            finally
            {
                _DoNotResponseRtfText = false;
            }
        }

        void pDelegateCaretPositionPerMouseUp()
        {
            // Records the press only on columns whose editor is exactly
            // RepositoryItemRichTextEdit, RepositoryItemTextEdit or RepositoryItemMemoEdit; the
            // hit is computed from the current cursor position.
            _GridView.MouseDown += (s, e) =>
            {
                var hitInfo = _GridView.CalcHitInfo(_GridControl.PointToClient(Control.MousePosition));
                if (hitInfo.Column == null || hitInfo.Column.RealColumnEdit == null ||
                    (!hitInfo.Column.RealColumnEdit.GetType().Equals(typeof(RepositoryItemRichTextEdit)) &&
                    !hitInfo.Column.RealColumnEdit.GetType().Equals(typeof(RepositoryItemTextEdit)) &&
                    !hitInfo.Column.RealColumnEdit.GetType().Equals(typeof(RepositoryItemMemoEdit)))) _MouseDownInfo = null;
                else _MouseDownInfo = new Tuple<GridHitInfo, MouseButtons>(hitInfo, e.Button);
            };
            _GridView.MouseUp += (s, e) =>
            {
                if (_MouseDownInfo == null) return;
                var hitInfo = _GridView.CalcHitInfo(_GridControl.PointToClient(Control.MousePosition));
                // Acts only when the release lands on the same column and row as the press, then
                // sends one click through User32.SingleMouseClick: right for a right press, left
                // for any other button.
                if (!_MouseDownInfo.Item1.Column.Equals(hitInfo.Column) || _MouseDownInfo.Item1.RowHandle != hitInfo.RowHandle) return;
                if (hitInfo.InRowCell)
                {
                    if (_MouseDownInfo.Item2 == MouseButtons.Right)
                        User32.SingleMouseClick(MouseButtons.Right);
                    else User32.SingleMouseClick(MouseButtons.Left);
                }
            };
        }

       void pDelegateRTFControlMouseWheel()
        {
            _RichEditControl.MouseWheel += (sender, e) =>
            {
                // After a wheel scroll, the overlay is moved back over the focused cell.
                if (_Disposed || _GridView.RowCount == 0 || _GridView.FocusedRowHandle == GridControl.InvalidRowHandle) return;
                pOverlayRTFControl();
            };
        }

        void pGridViewEndSorting(object s, EventArgs e)
        {
            // The overlay update is handed to OneTickTimer instead of running inside the
            // EndSorting handler.
            new OneTickTimer(pOverlayRTFControl);
        }

        void pOverlayRTFControl()
        {
            if (_Disposed) return;
            int rowHandle = _GridView.FocusedRowHandle;
            GridColumn column = _GridView.FocusedColumn;
            Rectangle rect = pGetCellRect(rowHandle, column);
            // An empty rectangle (invalid row, null column or no laid-out cell) leaves the overlay
            // where it is.
            if (rect.Equals(Rectangle.Empty)) return;
            _RichEditControl.Location = new Point(rect.X + 1, rect.Y + 1);
            // Insets the overlay inside the cell border: a cell at (10,20) sized 100x30 gives
            // location (11,21) and size 96x28, and scrolling resets to the top.
            rect.Inflate(-2, -1);
            _RichEditControl.Size = rect.Size;
            _RichEditControl.VerticalScrollValue = 0;
        }

        Rectangle pGetCellRect(int rowHandle, GridColumn column)
        {
            if (rowHandle == GridControl.InvalidRowHandle || column == null) return Rectangle.Empty;
            var cellInfo = GetGridCellInfo(rowHandle, column);
            return cellInfo == null ? Rectangle.Empty : cellInfo.Bounds;
        }

        void pInitializeGridCellFocusRectangle()
        {
            // Created once and tied to both the view and the overlay control.
            if (_GridCellFocusRectangle == null)
                _GridCellFocusRectangle = new GridCellFocusRectangle(_GridView, _RichEditControl);
        }

        public void RegisterUpdateUICmd(ICmdRTFGridUIState cmdUIState)
        {
            // The adapter is created around the overlay on the first registration; unregistering
            // and UpdateUI do nothing before that.
            if (_RTFGridUpdateUICmdAdapter == null)
            {
                _RTFGridUpdateUICmdAdapter = new RTFGridUpdateUICmdAdapter(_RichEditControl);
            }
            _RTFGridUpdateUICmdAdapter.Add(cmdUIState);
        }

        public void UnRegisterUpdateUICmd(ICmdRTFGridUIState cmdUIState)
        {
            if (_RTFGridUpdateUICmdAdapter == null) return;
            _RTFGridUpdateUICmdAdapter.Remove(cmdUIState);
        }

        public void UpdateUI()
        {
            if (_RTFGridUpdateUICmdAdapter == null) return;
            _RTFGridUpdateUICmdAdapter.UpdateUI();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed before pDispose runs.
            if (disposing && components != null) components.Dispose();
            pDispose(disposing);
        }

        /// <summary>
        /// Builds the grid with the Order column as its first column, sorted ascending, so rows
        /// appear in Order sequence and index-based helpers shift by one. Row auto-height is on and
        /// both scrollbars are off. The rich editor is added to Controls before the grid, so it
        /// sits in front of the grid and can cover the focused cell.
        /// </summary>
        void InitializeComponent()
        {
            _GridControl = new GridControl();
            _GridView = new GridView();
            Order = new DevExpress.XtraGrid.Columns.GridColumn();
            _RepositoryItemOrder = new RepositoryItemTextEdit();
            _RichEditControl = new RichEditControl();
            ((ISupportInitialize)_GridControl).BeginInit();
            ((ISupportInitialize)_GridView).BeginInit();
            ((ISupportInitialize)_RepositoryItemOrder).BeginInit();
            SuspendLayout();

            _GridControl.Dock = DockStyle.Top;
            _GridControl.EmbeddedNavigator.Margin = new Padding(4);
            _GridControl.Location = new Point(0, 0);
            _GridControl.MainView = _GridView;
            _GridControl.Margin = new Padding(4);
            _GridControl.Name = "_GridControl";
            _GridControl.RepositoryItems.AddRange(new RepositoryItem[] { _RepositoryItemOrder });
            _GridControl.ShowOnlyPredefinedDetails = true;
            _GridControl.Size = new Size(810, 269);
            _GridControl.TabIndex = 1;
            _GridControl.ViewCollection.AddRange(new BaseView[] { _GridView });

            _GridView.BorderStyle = BorderStyles.NoBorder;
            _GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { Order });
            _GridView.FocusRectStyle = DrawFocusRectStyle.None;
            _GridView.GridControl = _GridControl;
            _GridView.HorzScrollVisibility = ScrollVisibility.Never;
            _GridView.Name = "_GridView";
            _GridView.OptionsBehavior.AutoSelectAllInEditor = false;
            _GridView.OptionsCustomization.AllowColumnMoving = false;
            _GridView.OptionsCustomization.AllowFilter = false;
            _GridView.OptionsCustomization.AllowGroup = false;
            _GridView.OptionsCustomization.AllowQuickHideColumns = false;
            _GridView.OptionsFind.AllowFindPanel = false;
            _GridView.OptionsMenu.EnableColumnMenu = false;
            _GridView.OptionsMenu.EnableFooterMenu = false;
            _GridView.OptionsMenu.EnableGroupPanelMenu = false;
            _GridView.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            _GridView.OptionsMenu.ShowAutoFilterRowItem = false;
            _GridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            _GridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            _GridView.OptionsMenu.ShowSplitItem = false;
            _GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            _GridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            _GridView.OptionsSelection.EnableAppearanceHideSelection = false;
            _GridView.OptionsSelection.UseIndicatorForSelection = false;
            _GridView.OptionsView.RowAutoHeight = true;
            _GridView.OptionsView.ShowDetailButtons = false;
            _GridView.OptionsView.ShowGroupPanel = false;
            _GridView.OptionsView.ShowIndicator = false;
            _GridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(Order, ColumnSortOrder.Ascending) });
            _GridView.VertScrollVisibility = ScrollVisibility.Never;

            Order.Caption = "Order";
            Order.ColumnEdit = _RepositoryItemOrder;
            Order.FieldName = "Order";
            Order.Name = "Order";
            Order.OptionsFilter.AllowAutoFilter = false;

            _RepositoryItemOrder.Name = "_RepositoryItemOrder";

            _RichEditControl.AcceptsTab = false;
            _RichEditControl.ActiveViewType = RichEditViewType.Simple;
            _RichEditControl.BorderStyle = BorderStyles.NoBorder;
            _RichEditControl.Location = new Point(89, 118);
            _RichEditControl.Margin = new Padding(0);
            _RichEditControl.Name = "_RichEditControl";
            _RichEditControl.Options.Behavior.CreateNew = DocumentCapability.Disabled;
            _RichEditControl.Options.Behavior.Drag = DocumentCapability.Enabled;
            _RichEditControl.Options.Behavior.Drop = DocumentCapability.Enabled;
            _RichEditControl.Options.Behavior.FontSource = RichEditBaseValueSource.Control;
            _RichEditControl.Options.Behavior.OfficeScrolling = DocumentCapability.Disabled;
            _RichEditControl.Options.Behavior.Open = DocumentCapability.Disabled;
            _RichEditControl.Options.Behavior.Save = DocumentCapability.Disabled;
            _RichEditControl.Options.Behavior.SaveAs = DocumentCapability.Disabled;
            _RichEditControl.Options.Behavior.Zooming = DocumentCapability.Disabled;
            _RichEditControl.Options.Comments.Visibility = RichEditCommentVisibility.Hidden;
            _RichEditControl.Options.DocumentCapabilities.Bookmarks = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.Comments = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.EndNotes = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.Fields = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.FloatingObjects = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.HeadersFooters = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.InlinePictures = DocumentCapability.Disabled;
            _RichEditControl.Options.DocumentCapabilities.Sections = DocumentCapability.Disabled;
            _RichEditControl.Options.Fields.UseCurrentCultureDateTimeFormat = true;
            _RichEditControl.Options.FormattingMarkVisibility.ParagraphMark = RichEditFormattingMarkVisibility.Hidden;
            _RichEditControl.Options.FormattingMarkVisibility.Space = RichEditFormattingMarkVisibility.Hidden;
            _RichEditControl.Options.FormattingMarkVisibility.TabCharacter = RichEditFormattingMarkVisibility.Hidden;
            _RichEditControl.Options.HorizontalRuler.Visibility = RichEditRulerVisibility.Hidden;
            _RichEditControl.Options.HorizontalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
            _RichEditControl.Options.VerticalRuler.Visibility = RichEditRulerVisibility.Hidden;
            _RichEditControl.Options.VerticalScrollbar.Visibility = RichEditScrollbarVisibility.Hidden;
            _RichEditControl.Size = new Size(266, 65);
            _RichEditControl.TabIndex = 0;
            _RichEditControl.Views.SimpleView.Padding = new PortablePadding(5, 0, 0, 0);
            _RichEditControl.Visible = false;

            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_RichEditControl);
            Controls.Add(_GridControl);
            Name = "UCRTFGrid";
            Size = new Size(810, 760);
            ((ISupportInitialize)_GridControl).EndInit();
            ((ISupportInitialize)_GridView).EndInit();
            ((ISupportInitialize)_RepositoryItemOrder).EndInit();
            ResumeLayout(false);
        }
    }
}
