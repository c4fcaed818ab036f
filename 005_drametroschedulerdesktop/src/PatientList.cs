/*
 * Shows a searchable, filterable patient list in a DevExpress grid and lets the user create a new
 * patient straight from the search text. Typing in the auto-filter row updates the column filters;
 * pColumnFilterChanged copies those filter values into an LCPatientValidator, whose change event
 * shows or hides a flyout with an add button and hints about matches or missing data. Adding a
 * patient can ask for a creating therapist, and the validator's NewPatientCreated event triggers a
 * delayed reload, selection of the new row and a broadcast message. Focus and filter changes
 * recompute the OID Selection and raise SelectionChanged, and rows can be dragged out as a list of
 * OIDs. Loading starts only after LoadAndRefreshDataView sets the data source, since the validator
 * and columns are created there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using drametro.helper;
using drametro.helper.list;
using drametro.ctrl;
using drametro.repository;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Localization;
using DevExpress.Utils.Drawing;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using String = drametro.helper.String;

namespace drametro.scheduler.desktop
{
    internal class PatientList : BaseControl
    {
        #region Class variables

        /// <summary>
        /// Validator bound to the current therapist; replaced on every LoadAndRefreshDataView, and
        /// read by header drawing, key handling and adding, so those paths expect a load to have
        /// happened first.
        /// </summary>
        LCPatientValidator _PatientValidator;
        bool _HideSelectionRow;
        /// <summary>
        /// Backing delegate for the public NewPatientCreated event, which uses explicit add and
        /// remove accessors.
        /// </summary>
        PatientValidatorNewPatientCreated _NewPatientCreatedHandler;
        /// <summary>
        /// Hit info of the left-button press that may start a drag; null when no drag candidate
        /// exists.
        /// </summary>
        GridHitInfo _DragHitInfo;
        /// <summary>
        /// Set once a drag leaves the grid, so dropping back onto it is refused.
        /// </summary>
        bool _IsDraggedOut;
        /// <summary>
        /// True while pAddPatient runs; it blocks filter-driven validator updates and the red
        /// header highlighting during creation.
        /// </summary>
        bool _PatientAdding = false;
        #endregion

        public PatientList()
        {
            InitializeComponent();
        }

        #region Dispose
        /// <summary>
        /// Guards pDispose so its cleanup and base.Dispose run at most once; several handlers also
        /// check it to ignore late events.
        /// </summary>
        bool _Disposed = false;
        public string SearchInvitation = "Bitte hier Personen suchen oder neuen Namen eingeben ...";

        /// <summary>
        /// Unhooks grid and validator events and drops the data source only on explicit disposal;
        /// UnSubscribeThis and base.Dispose run in both the explicit and the finalizer path,
        /// base.Dispose even if cleanup throws.
        /// </summary>
        private void pDispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        pUnSubscribeGridEvents();
                        if (_PatientValidator != null)
                        {
                            _PatientValidator.PatientValidatorChanged -= pPatientValidatorChanged;
                            _PatientValidator.NewPatientForceSave -= pPatientValidatorForceSave;
                            _PatientValidator.NewPatientCreated -= pPatientValidatorNewPatientCreated;
                            _PatientValidator = null;
                        }
                        _GridPatients.DataSource = null;
                    }
                    UnSubscribeThis();
                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }

        }
        #endregion
        #region BaseControl
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Grid setup is deferred to load time rather than the constructor, so the
            // designer-created controls already exist.
            pInitializeUC();
        }
        /// <summary>
        /// Therapist restriction for the data view and validator; null means no restriction, and
        /// Guid.Empty is normalized to null.
        /// </summary>
        System.Guid? _TherapistGuid = null;
        #endregion

        #region _UC_PatientList
        private void pInitializeUC()
        {
            // In the designer none of the runtime wiring is installed.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode) return;

            pInitializeGridView();
            pSubscribeGridEvents();
            pInitializeAddPatient();
            SubscribeThis();
        }

        /// <summary>
        /// Configures the grid's look and the auto-filter row behaviour, installing several
        /// anonymous handlers that are never unsubscribed.
        /// </summary>
        private void pInitializeGridView()
        {
            _GridViewPatients.FocusRectStyle = DrawFocusRectStyle.None;
            _GridViewPatients.OptionsSelection.EnableAppearanceFocusedRow = true;
            _GridViewPatients.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Both delegate helpers run before the inline CustomDrawCell handler below is added,
            // so the selection background they set is already on e.Appearance when the highlight
            // handler fills the cell.
            pDelegateGridViewColumnFilterChanged();
            pDelegateGridViewCustomDrawCell();

            _GridViewPatients.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            _GridViewPatients.OptionsView.ShowAutoFilterRow = true;

            new AutoFilterRowInputPromptHelper(_GridViewPatients, SearchInvitation);

            // Hides three entries from the column header menu; items whose Tag matches none of the
            // three ids stay visible.
            _GridViewPatients.PopupMenuShowing += (s, e) =>
            {
                if (e.Menu == null) return;
                if (e.MenuType == GridMenuType.Column)
                {
                    foreach (DXMenuItem m in (e.Menu as DXSubMenuItem).Items)
                    {
                        if (m.Tag.Equals(GridStringId.MenuColumnAutoFilterCondition) ||
                            m.Tag.Equals(GridStringId.FilterEditorCreateCondition) ||
                            m.Tag.Equals(GridStringId.MenuFooterSumAlign)
                            ) m.Visible = false;
                    }
                }
            };

            // HighPriority lets the yellow filter-row background win over other row styles such as
            // the focused-row colour.
            _GridViewPatients.RowStyle += (object sender, RowStyleEventArgs e) =>
            {
                if (e.RowHandle == GridControl.AutoFilterRowHandle)
                {
                    e.HighPriority = true;
                    e.Appearance.BackColor = Color.LightYellow;
                    e.Appearance.Options.UseBackColor = true;
                }
            };

            // The editor opened in the yellow filter row is forced to white on black so typed text
            // stands out from the row.
            _GridViewPatients.ShownEditor += (s, e) =>
            {
                if (_GridViewPatients.FocusedRowHandle == GridControl.AutoFilterRowHandle)
                {
                    AppearanceObject appearance = _GridViewPatients.ActiveEditor.Properties.Appearance;
                    appearance.BackColor = Color.White;
                    appearance.Options.UseBackColor = true;
                    appearance.ForeColor = Color.Black;
                    appearance.Options.UseForeColor = true;
                }
            };

            _GridViewPatients.CustomDrawCell += (s, e) =>
            {
                try
                {
                    // The filter row is drawn by default first and then given a border; First,
                    // Last or Middle is chosen from the column's visible index, e.g. with four
                    // visible columns index 0 is First, 3 is Last, 1 and 2 are Middle.
                    if (e.RowHandle == GridControl.AutoFilterRowHandle)
                    {
                        GridCellBorderDrawHelper.DoDefaultDrawCell(_GridViewPatients, e);
                        CellPosition position = CellPosition.Middle;
                        if (e.Column.VisibleIndex == 0)
                            position = CellPosition.First;
                        else if (e.Column.VisibleIndex == _GridViewPatients.VisibleColumns.Count - 1)
                            position = CellPosition.Last;
                        GridCellBorderDrawHelper.DrawCellBorder(e, position);
                        e.Handled = true;
                    }
                    else if (_GridViewPatients.IsDataRow(e.RowHandle))
                    {
                        // The search text for this column comes from the filter row; the first
                        // case-insensitive match in the cell text is painted in black on gold.
                        // Example: filter "mei" on "Meier" gives position 0, so "Mei" is
                        // highlighted.
                        string piece = _GridViewPatients.GetRowCellDisplayText(GridControl.AutoFilterRowHandle, e.Column);
                        if (string.IsNullOrEmpty(piece)) return;
                        // An empty filter or no match returns without setting Handled, so the grid
                        // draws the cell normally.
                        int position = e.DisplayText.IndexOf(piece, StringComparison.CurrentCultureIgnoreCase);
                        if (position == -1) return;

                        e.Appearance.FillRectangle(e.Cache, e.Bounds);
                        e.Cache.Paint.DrawMultiColorString(e.Cache, e.Bounds, e.DisplayText, piece, e.Appearance, Color.Black, Color.Gold, false, position);
                        e.Handled = true;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                }
            };
        }

        /// <summary>
        /// Named handlers are used here so pUnSubscribeGridEvents can remove exactly these during
        /// disposal.
        /// </summary>
        private void pSubscribeGridEvents()
        {
            _GridViewPatients.MouseDown += pGridPatientMouseDown;
            _GridViewPatients.MouseMove += pGridPatientMouseMove;
            _GridViewPatients.MouseUp += pGridPatientMouseUp;

            _GridViewPatients.ColumnFilterChanged += pColumnFilterChanged;
            _GridViewPatients.FocusedRowChanged += pFocusedRowChanged;
            _GridViewPatients.CustomDrawColumnHeader += pCustomDrawColumnHeader;

            _GridPatients.DragOver += pGridPatientDragOver;
            _GridPatients.DragLeave += pGridPatientDragLeave;
            _GridPatients.DragDrop += pGridPatientDragDrop;
        }

        private void pUnSubscribeGridEvents()
        {
            _GridViewPatients.MouseDown -= pGridPatientMouseDown;
            _GridViewPatients.MouseMove -= pGridPatientMouseMove;
            _GridViewPatients.MouseUp -= pGridPatientMouseUp;

            _GridViewPatients.ColumnFilterChanged -= pColumnFilterChanged;
            _GridViewPatients.FocusedRowChanged -= pFocusedRowChanged;
            _GridViewPatients.CustomDrawColumnHeader -= pCustomDrawColumnHeader;

            _GridPatients.DragOver -= pGridPatientDragOver;
            _GridPatients.DragLeave -= pGridPatientDragLeave;
            _GridPatients.DragDrop -= pGridPatientDragDrop;
        }

        #endregion

        /// <summary>
        /// Null until the first LoadAndRefreshDataView, or after disposal cleared the source.
        /// </summary>
        public XPDataView DataSource => _GridPatients.DataSource as XPDataView;

        #region Load Data





        #region Selection


        /// <summary>
        /// OIDs of the currently selected patients, replaced as a new list by
        /// pRaiseSelectionChanged rather than modified in place.
        /// </summary>
        public JoinList<int> Selection { get; private set; } = new JoinList<int>();

        /// <summary>
        /// Order matters: the data view must exist before the validator is rebuilt, and the
        /// selection is recomputed last from the freshly loaded rows.
        /// </summary>
        public void LoadAndRefreshDataView(System.Guid? therapistGuid = null)
        {
            // Example: Guid.Empty or null both yield null, so the list shows patients without a
            // therapist restriction.
            _TherapistGuid = therapistGuid == null || System.Guid.Empty.Equals(therapistGuid)
                                ? null
                                : therapistGuid;
            pInitializeColumnsAndSetDataSource();
            pInitializePatientValidator();
            pRaiseSelectionChanged();
        }
        #endregion
        #region --- privates ---
        /// <summary>
        /// Columns are cleared only while no data source is set and populated only while none
        /// exist, so later reloads keep the user's sort, widths and filters and only swap the data
        /// view.
        /// </summary>
        private void pInitializeColumnsAndSetDataSource()
        {
            try
            {
                _GridViewPatients.BeginUpdate();
                if (_GridPatients.DataSource == null)
                {
                    _GridViewPatients.Columns.Clear();
                }

                _GridPatients.DataSource = LCPatientView.NewDataView(_TherapistGuid);
                if (_GridViewPatients.Columns.Count == 0)
                {
                    // Key columns are hidden and the four visible ones get German captions and a
                    // last name, first name sort; these field names must exist in the
                    // LCPatientView data view or the lookups fail.
                    _GridViewPatients.PopulateColumns();
                    GridColumn oidColumn = _GridViewPatients.Columns["OID"];
                    GridColumn guidColumn = _GridViewPatients.Columns["Guid"];
                    guidColumn.Visible = oidColumn.Visible =
                        _GridViewPatients.Columns["NaturalPersonGuid"].Visible =
                        _GridViewPatients.Columns["CreatorTherapistGuid"].Visible = false;

                    _GridViewPatients.Columns["LastName"].Caption = "Familienname";
                    _GridViewPatients.Columns["FirstName"].Caption = "Vorname";
                    _GridViewPatients.Columns["Phone"].Caption = "Telefon";
                    _GridViewPatients.Columns["Email"].Caption = "E-Mail";

                    _GridViewPatients.Columns["LastName"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    _GridViewPatients.Columns["FirstName"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    _GridViewPatients.BestFitColumns();

                    pSetAutoFilterCondition();
                }
            }
            finally
            {
                // EndUpdate in finally keeps the view from staying locked when loading throws.
                _GridViewPatients.EndUpdate();
            }
        }

        /// <summary>
        /// The old validator is unhooked and disposed before a new one bound to _TherapistGuid
        /// replaces it, so events of a stale validator never reach this control.
        /// </summary>
        private void pInitializePatientValidator()
        {
            if (_PatientValidator != null)
            {
                _PatientValidator.PatientValidatorChanged -= pPatientValidatorChanged;
                _PatientValidator.NewPatientForceSave -= pPatientValidatorForceSave;
                _PatientValidator.NewPatientCreated -= pPatientValidatorNewPatientCreated;
                _PatientValidator.Dispose();
            }
            _PatientValidator = new LCPatientValidator(_TherapistGuid);
            _PatientValidator.PatientValidatorChanged += pPatientValidatorChanged;
            _PatientValidator.NewPatientForceSave += pPatientValidatorForceSave;
            _PatientValidator.NewPatientCreated += pPatientValidatorNewPatientCreated;
        }
        #endregion
        #endregion

        #region Appearance

        #region MultiSelect
        /// <summary>
        /// Forwards directly to the grid option, so no separate state is kept.
        /// </summary>
        [DefaultValue(false)]
        public virtual bool MultiSelect
        {
            get { return _GridViewPatients.OptionsSelection.MultiSelect; }
            set { _GridViewPatients.OptionsSelection.MultiSelect = value; }
        }
        #endregion
        #region HideSelectionRow
        /// <summary>
        /// Selektierte Zeile nach Focus-Verlust der Gridview ausblenden.
        /// </summary>
        public bool HideSelectionRow
        {
            get { return _HideSelectionRow; }
            set
            {
                // When hiding, the hidden-selection appearance copies the normal row colours,
                // making the selection invisible once the grid loses focus; turning it off returns
                // to the grid's own colours.
                _HideSelectionRow = value;
                if (value)
                {
                    _GridViewPatients.Appearance.HideSelectionRow.BackColor = _GridViewPatients.Appearance.Row.BackColor;
                    _GridViewPatients.Appearance.HideSelectionRow.Options.UseBackColor = true;
                    _GridViewPatients.Appearance.HideSelectionRow.ForeColor = _GridViewPatients.Appearance.Row.ForeColor;
                    _GridViewPatients.Appearance.HideSelectionRow.Options.UseForeColor = true;
                }
                else
                {
                    _GridViewPatients.Appearance.HideSelectionRow.Options.UseBackColor = false;
                    _GridViewPatients.Appearance.HideSelectionRow.Options.UseForeColor = false;
                }
            }
        }
        #endregion
        #endregion

        #region functions

        /// <summary>
        /// Retrieve patient guid from datasource by patient's ID
        /// </summary>
        /// <param name="oid">Patient's ID.</param>
        /// <returns>
        /// System.Guid.Empty if not found.
        /// </returns>
        public Guid GetPatientGuid(int oid)
        {
            // Linear scan of the data view; OIDs below 1 or a missing data source give Guid.Empty
            // without scanning.
            if ((oid < 1) || (DataSource == null)) return Guid.Empty;

            foreach (DataViewRecord rec in DataSource)
                if (Convert.ToInt32(rec["OID"]) == oid)
                    return (Guid)rec["Guid"];

            return Guid.Empty;
        }
        /// <summary>
        /// Returns the patient's name.
        /// </summary>
        /// <param name="oid">Specifies the patient.</param>
        public string GetPatientName(int oid)
        {
            // Returns the name only when the current calendar user holds PatientRead for the
            // record's creating therapist; otherwise, or when no record matches, returns an empty
            // string.
            if ((oid < 1) || (DataSource == null)) return string.Empty;

            foreach (DataViewRecord rec in DataSource)
                if (Convert.ToInt32(rec["OID"]) == oid)
                {
                    if (LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(
                            new System.Guid(rec["CreatorTherapistGuid"].ToString()), PermissionType.PatientRead))
                    {
                        // Example: LastName "Muster" and FirstName "Anna" give "MUSTER Anna".
                        return string.Format("{0} {1}",
                                              rec["LastName"].ToString().ToUpper(),
                                              rec["FirstName"]);
                    }
                    else return string.Empty;
                }

            return string.Empty;
        }
        /// <summary>
        /// Selects the patient by ID.
        /// </summary>
        /// <param name="oid">The patient's ID.</param>
        public void SelectPatient(int oid)
        {
            // Walks visible data rows from the last handle downward until the handle is no longer
            // valid and focuses the first row with a matching OID; nothing changes when the OID is
            // not visible, for instance because of an active filter.
            if (Disposing || _Disposed) return;
            for (int iRow = _GridViewPatients.DataRowCount - 1; _GridViewPatients.IsValidRowHandle(iRow); iRow--)
            {
                if (_GridViewPatients.IsDataRow(iRow) &&
                    Convert.ToInt32(_GridViewPatients.GetRowCellValue(iRow, "OID")) == oid)
                {
                    _GridViewPatients.FocusedRowHandle = iRow;
                    break;
                }
            }
        }
        #endregion

        #region Selection Events
        /// <summary>
        /// Every focus change recomputes the selection; the repaint of the upper grid area
        /// refreshes the custom selection background from pDelegateGridViewCustomDrawCell.
        /// </summary>
        private void pFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (Disposing || _Disposed) return;
            pRaiseSelectionChanged();
            if (!_HideSelectionRow) _GridPatients.Invalidate(new Rectangle(0, 0, _GridPatients.Width, 200));
        }

        /// <summary>
        /// Runs alongside pColumnFilterChanged, which is subscribed separately; this one only
        /// recomputes the selection after filtering changed the visible rows.
        /// </summary>
        private void pDelegateGridViewColumnFilterChanged()
        {
            _GridViewPatients.ColumnFilterChanged += (s, e) =>
            {
                pRaiseSelectionChanged();
                return;
            };
        }

        /// <summary>
        /// While focus is in the filter row, the first visible row (handle 0) counts as selected,
        /// so typing a search already selects the top match. SelectionChanged is raised only when
        /// Numeric.UnorderedEqual reports a difference from the previous Selection; with no rows
        /// both lists stay empty.
        /// </summary>
        private void pRaiseSelectionChanged()
        {
            JoinList<int> oid = new JoinList<int>();
            JoinList<int> rowhandle = new JoinList<int>();
            if (_GridViewPatients.RowCount > 0)
            {
                if (_GridViewPatients.FocusedRowHandle == GridControl.AutoFilterRowHandle)
                {
                    oid.Add(Convert.ToInt32(_GridViewPatients.GetRowCellValue(0, "OID")));
                    rowhandle.Add(0);
                }
                else
                {
                    oid = pGetSelectedPatients();
                    rowhandle = pGetSelectedRows();
                }
            }

            if (Numeric.UnorderedEqual<int>(oid, Selection)) return;
            Selection = oid;
            _SelectedRows = rowhandle;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Event SelectionChanged occurs when selected row in screen grid occured.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Appearance
        /// <summary>
        /// Row handles that belong to Selection, used to paint the custom selection background.
        /// </summary>
        JoinList<int> _SelectedRows = new JoinList<int>();

        /// <summary>
        /// Paints rows in _SelectedRows with the focused-row colour and all others with the normal
        /// row colour, unless HideSelectionRow is on.
        /// </summary>
        void pDelegateGridViewCustomDrawCell()
        {
            _GridViewPatients.CustomDrawCell += (s, e) =>
            {
                if (_HideSelectionRow) return;
                if (_SelectedRows.Contains(e.RowHandle))
                    e.Appearance.BackColor = _GridViewPatients.PaintAppearance.FocusedRow.BackColor;
                else
                    e.Appearance.BackColor = _GridViewPatients.PaintAppearance.Row.BackColor;
            };
        }
        #endregion

        #region AutoFilterRow




        /// <summary>
        /// Makes the filter row match text anywhere in these four columns rather than only at the
        /// start.
        /// </summary>
        private void pSetAutoFilterCondition()
        {
            _GridViewPatients.Columns["LastName"].OptionsFilter.AutoFilterCondition =
            _GridViewPatients.Columns["FirstName"].OptionsFilter.AutoFilterCondition =
            _GridViewPatients.Columns["Phone"].OptionsFilter.AutoFilterCondition =
            _GridViewPatients.Columns["Email"].OptionsFilter.AutoFilterCondition =
                AutoFilterCondition.Contains;
        }

        /// <summary>
        /// Leaving the grid moves focus from the filter row to the first data row unless an editor
        /// is active; the mouse wheel scrolls the list by one row while focus stays in the filter
        /// row.
        /// </summary>
        private void pInitializeGridViewAutoFilterBehavior()
        {
            _GridPatients.Leave += (s, e) =>
            {
                if (Disposing || _Disposed) return;
                if (_GridViewPatients.FocusedRowHandle == GridControl.AutoFilterRowHandle && !_GridViewPatients.IsEditorFocused)
                    if (_GridViewPatients.RowCount > 0) _GridViewPatients.FocusedRowHandle = 0;
            };

            _GridViewPatients.MouseWheel += (s, e) =>
            {
                if (Disposing || _Disposed) return;
                if (_GridViewPatients.FocusedRowHandle == GridControl.AutoFilterRowHandle)
                {
                    if (e.Delta > 0) _GridViewPatients.TopRowIndex--;
                    else _GridViewPatients.TopRowIndex++;
                }
            };
        }

        /// <summary>
        /// When the search button is in clear mode (Tag not "Search"), existing column filters are
        /// removed first; then focus moves to the last name cell of the filter row and its editor
        /// opens.
        /// </summary>
        public void FocusAutoFilterRow()
        {
            if (Disposing || _Disposed) return;

            if (String.IfNull(_BtnSearchPatient.Tag, false) != "Search")
                _GridViewPatients.ClearColumnsFilter();

            if (_GridViewPatients.FocusedRowHandle != GridControl.AutoFilterRowHandle)
            {
                _GridViewPatients.FocusedRowHandle = GridControl.AutoFilterRowHandle;
                _GridViewPatients.FocusedColumn = _GridViewPatients.Columns["LastName"];
            }
            if (!_GridViewPatients.IsEditorFocused)
                _GridViewPatients.ShowEditor();
        }
        /// <summary>
        /// Colours the first or last name header red while a search in the filter row holds
        /// criteria the validator rejects for that name; exceptions during drawing are swallowed so
        /// painting continues.
        /// </summary>
        private void pCustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (Disposing || _Disposed) return;
            if (e.Column == null) return;

            bool highLite = false;
            try
            {
                if ((e.Info.Column.FieldName == "FirstName" || e.Info.Column.FieldName == "LastName") &&
                    !_PatientAdding &&
                    _GridViewPatients.FocusedRowHandle == GridControl.AutoFilterRowHandle &&
                    _PatientValidator.HasFilterCriteria && !_PatientValidator.ValidProperties)
                {
                    highLite = (e.Info.Column.FieldName == "FirstName" && !_PatientValidator.ValidFirstName) ||
                                ((e.Info.Column.FieldName == "LastName" && !_PatientValidator.ValidLastName));
                }

                if (highLite)
                {
                    e.Appearance.ForeColor = Color.Red;
                    e.Info.AllowColoring = true;
                }
                else
                {
                    e.Info.AllowColoring = false;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
        #endregion

        #region Add Patient
        #region Initialization
        /// <summary>
        /// Runs once from pInitializeUC; pInitializeBtnAddPatient leaves the add button disabled
        /// until the validator reports valid data.
        /// </summary>
        private void pInitializeAddPatient()
        {
            pInitializeBtnSearchPatient();
            pInitializeBtnAddPatient();
            pDelegateNewPatientEditorKeyDown();
            pInitializeNewPatientInfoPanel();
            pInitializeFlyoutPanel();
            pInitializeGridViewAutoFilterBehavior();
        }

        private void pInitializeBtnSearchPatient()
        {
            _BtnSearchPatient.Appearance.BackColor = Color.Transparent;
            pBtnSearchPatientAdjustForSearch();

            _BtnSearchPatient.Click += (s, e) =>
            {
                FocusAutoFilterRow();
            };

            // Keeps the search button glued to the indicator cell of the filter row and suppresses
            // that cell's default glyph, so the button follows the row when the layout changes.
            _GridViewPatients.CustomDrawRowIndicator += (s, e) =>
            {
                if (e.RowHandle == GridControl.AutoFilterRowHandle)
                {
                    e.Info.ImageIndex = -1;
                    _BtnSearchPatient.Location = new Point(e.Bounds.Left, e.Bounds.Top);
                }
            };
        }
        private void pInitializeBtnAddPatient()
        {
            _BtnAddPatient.Enabled = false;
            _BtnAddPatient.Appearance.BackColor = System.Drawing.Color.LightYellow;
            _BtnAddPatient.ImageOptions.SvgImageSize = new Size(24, 24);
            _BtnAddPatient.ImageOptions.SvgImage = Repository.Shared.Svg["coll_add"];

            // The button is disabled before adding to block a second click; pAddPatient's finally
            // re-enables it according to validator state.
            _BtnAddPatient.Click += (s, e) =>
            {
                _BtnAddPatient.Enabled = false;
                pAddPatient();
            };
        }
        /// <summary>
        /// Changes the caption of the add button in the flyout.
        /// </summary>
        public string ButtonAddPatientCaption { get => _BtnAddPatient.Text; set => _BtnAddPatient.Text = value; }

        private void pInitializeNewPatientInfoPanel()
        {
            // Marks the button and info label visible as children of the flyout; the flyout itself
            // decides when they appear.
            _BtnAddPatient.Visible = _InfoPanelNewPatient.Visible = true;
            _InfoPanelNewPatient.Appearance.BackColor = Color.LightYellow;
            _InfoPanelNewPatient.Appearance.Options.UseBackColor = true;
            _InfoPanelNewPatient.BorderStyle = BorderStyles.NoBorder;
            _InfoPanelExistingPatient.Appearance.Options.UseForeColor = true;
            _InfoPanelExistingPatient.Appearance.ForeColor = System.Drawing.Color.Blue;
        }
        #endregion
        #region Events
        /// <summary>
        /// Both editor and grid key events funnel into one handler so Enter behaves the same
        /// whether or not the filter editor is open.
        /// </summary>
        private void pDelegateNewPatientEditorKeyDown()
        {
            _GridPatients.EditorKeyDown += (s, e) =>
            {
                pProceedGridEditorKeyDown(e);
            };

            _GridPatients.KeyDown += (s, e) =>
            {
                pProceedGridEditorKeyDown(e);
            };
        }

        /// <summary>
        /// Enter (key value 13) is always consumed; a patient is added only when the validator
        /// accepts the search data and the filter matched no rows, and the call is deferred through
        /// OneTickTimer rather than run inside the key event.
        /// </summary>
        private void pProceedGridEditorKeyDown(KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                if (_PatientValidator.ValidProperties && _GridViewPatients.RowCount == 0)
                {
                    new OneTickTimer(() => pAddPatient());
                }
            }
        }

        /// <summary>
        /// Filter changes caused by creating a patient are ignored so the validator is not
        /// overwritten mid-creation.
        /// </summary>
        private void pColumnFilterChanged(object sender, EventArgs e)
        {
            if (!_PatientAdding) pUpdateValidator();
        }
        /// <summary>
        /// Copies the filter text of the four search columns into the validator; this is how the
        /// typed search becomes the candidate new patient's data.
        /// </summary>
        private void pUpdateValidator()
        {
            _PatientValidator.LastName = String.IfNull(_GridViewPatients.Columns["LastName"].FilterInfo.Value, false);
            _PatientValidator.FirstName = String.IfNull(_GridViewPatients.Columns["FirstName"].FilterInfo.Value, false);
            _PatientValidator.Phone = String.IfNull(_GridViewPatients.Columns["Phone"].FilterInfo.Value, false);
            _PatientValidator.Email = String.IfNull(_GridViewPatients.Columns["Email"].FilterInfo.Value, false);
        }
        /// <summary>
        /// Three states: valid data shows the add hint; no criteria hides the flyout and resets the
        /// button to search mode; invalid criteria switch the button to clear mode and show the
        /// error text.
        /// </summary>
        private void pPatientValidatorChanged(PatientValidatorChangedEventArgs e)
        {
            _BtnAddPatient.Enabled = e.ValidProperties;
            if (e.ValidProperties)
            {
                pShowNewPatientInfo();
            }
            else
            {
                if (!_PatientValidator.HasFilterCriteria)
                {
                    pHideNewPatientInfo();
                    pBtnSearchPatientAdjustForSearch();
                }
                else
                {
                    pBtnSearchPatientWithdrawalSearch();
                    pShowNewPatientInfo(e.ErrorInformation);
                }
            }
        }
        /// <summary>
        /// Tag "Search" is the marker FocusAutoFilterRow checks to decide whether clicking should
        /// keep the current filters.
        /// </summary>
        private void pBtnSearchPatientAdjustForSearch()
        {
            _BtnSearchPatient.Tag = "Search";
            _BtnSearchPatient.ImageOptions.SvgImageSize = new Size(16, 16);
            _BtnSearchPatient.ImageOptions.SvgImage = Repository.Shared.Svg["action_find"];
            _BtnSearchPatient.ToolTip = SearchInvitation;
        }
        /// <summary>
        /// An empty Tag puts the button in clear mode, so the next click removes all column
        /// filters.
        /// </summary>
        private void pBtnSearchPatientWithdrawalSearch()
        {
            _BtnSearchPatient.Tag = "";
            _BtnSearchPatient.ImageOptions.SvgImageSize = new Size(16, 16);
            _BtnSearchPatient.ImageOptions.SvgImage = Repository.Shared.Svg["action_clear"];
            _BtnSearchPatient.ToolTip = "Suche beenden";
        }
        /// <summary>
        /// Duplicates by name need confirmation first; a missing creating therapist is asked for in
        /// a dialog, and cancelling it ends without creating. PatientValidatorException is
        /// swallowed, and the finally always clears _PatientAdding and resets the add button.
        /// </summary>
        private void pAddPatient()
        {
            try
            {
                if (_PatientValidator.PatientExists)
                {
                    if (!MsgBox.ShowProceed(
                        "Eine Person mit gleichem Namen ist bereits vorhanden. Soll trotzdem eine weitere Person mit gleichem Namen erfasst werden?", DefaultButton.Button1)) return;
                }
                _PatientAdding = true;
                if (Guid.Empty.Equals(_PatientValidator.CreatorTherapistGuid))
                {
                    _PatientValidator.CreatorTherapistGuid = pGetCreatorTherapistGuid();
                    if (Guid.Empty.Equals(_PatientValidator.CreatorTherapistGuid))
                    {
                        return;
                    }
                }

                // A confirmed duplicate is created anyway (the question above asks exactly that).
                _PatientValidator.CreatePatient(_PatientValidator.PatientExists);
            }
            catch (PatientValidatorException)
            {
            }
            finally
            {
                _PatientAdding = false;
                _BtnAddPatient.Enabled = _PatientValidator.ValidProperties;
            }
        }
        /// <summary>
        /// Returns Guid.Empty when the dialog closes without a therapist, which pAddPatient treats
        /// as cancel.
        /// </summary>
        private System.Guid pGetCreatorTherapistGuid()
        {
            FRMTherapistSelector frmTS = new FRMTherapistSelector();
            frmTS.ShowDialog(this.FindForm());
            if (frmTS.Therapist == null) return System.Guid.Empty;
            return frmTS.Therapist.Guid;
        }

        private void pPatientValidatorNewPatientCreated(NewPatientCreatedEventArgs e)
        {
            // can't call method immediately, because this event was initiated by grid row validating event, which would fail
            new OneTickTimer(50, () =>
           {
               // Order matters: filters are cleared and data reloaded before SelectPatient,
               // because the new row only exists after the reload and would be hidden by the old
               // filter; pUpdateValidator then syncs the validator with the now-empty filters.
               // Exceptions here are swallowed.
               try
               {
                   if (Disposing || _Disposed) return;

                   pBtnSearchPatientAdjustForSearch();
                   _GridViewPatients.ClearColumnsFilter();
                   pHideNewPatientInfo();
                   pInitializeColumnsAndSetDataSource();

                   SelectPatient(e.Oid);
                   pUpdateValidator();

                   _BtnAddPatient.Enabled = _PatientValidator.ValidProperties;
                   DistributeMsg(new MsgNewPatientCreated(this, e.Oid));
                   pRaiseNewPatientCreated(e.Oid);
               }
               catch (Exception)
               {
               }
           });
        }
        /// <summary>
        /// Explicit accessors store subscribers in _NewPatientCreatedHandler, which
        /// pRaiseNewPatientCreated invokes after the delayed reload.
        /// </summary>
        public event PatientValidatorNewPatientCreated NewPatientCreated
        {
            add { _NewPatientCreatedHandler += value; }
            remove { _NewPatientCreatedHandler -= value; }
        }

        private void pRaiseNewPatientCreated(int oid)
        {
            if (_NewPatientCreatedHandler != null) _NewPatientCreatedHandler(new NewPatientCreatedEventArgs(oid));
        }
        /// <summary>
        /// The validator asks through this event whether to save despite similar existing data; the
        /// user's answer is written back into e.Force.
        /// </summary>
        private void pPatientValidatorForceSave(NewPatientForceSaveEventArgs e)
        {
            e.Force = (MsgBox.ShowProceed("Es ist bereits eine Person mit gleichen oder sehr ähnlichen Daten vorhanden. Möglicherweise wird dadurch ein Doppelgänger angelegt.", DefaultButton.Button1));
        }
        #endregion

        #region Appearance
        /// <summary>
        /// Fills the match count and the new-patient hint, colours the hint red for errors or
        /// possible duplicates and blue otherwise, then positions it and shows the flyout.
        /// </summary>
        void pShowNewPatientInfo(string errorInformation = null)
        {
            _GridViewPatients.Appearance.Empty.BackColor = _InfoPanelNewPatient.Appearance.BackColor;
            _GridViewPatients.Appearance.Empty.Options.UseBackColor = true;

            // Each text has a {0} slot for the therapist phrase; without a therapist it is empty
            // and TrimToSingleSpace is applied to the doubled space. Example: three rows and no
            // therapist give "3 Personen mit diesen Kriterien gefunden."
            if (_GridViewPatients.RowCount == 0)
            {
                _InfoPanelExistingPatient.Text = "Keine Person {0} mit diesen Kriterien gefunden.";
            }
            else
            if (_GridViewPatients.RowCount == 1)
            {
                _InfoPanelExistingPatient.Text = "1 Person {0} mit diesen Kriterien gefunden.";
            }
            else
            {
                _InfoPanelExistingPatient.Text = _GridViewPatients.RowCount.ToString() + " Personen {0} mit diesen Kriterien gefunden.";
            }
            _InfoPanelExistingPatient.Text = String.TrimToSingleSpace(
                string.Format(_InfoPanelExistingPatient.Text, _TherapistGuid == null ? string.Empty : "bei diesem Therapeuten"));

            if (!string.IsNullOrEmpty(errorInformation))
            {
                _InfoPanelNewPatient.Text = $"Zum Erfassen einer neuen Person beachte bitte:\n{errorInformation}";
                _InfoPanelNewPatient.Appearance.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                if (_GridViewPatients.RowCount > 0)
                {
                    _InfoPanelNewPatient.Text = $"Achtung! Beim Erfassen einer neuen Person namens '{_PatientValidator.LastName} {_PatientValidator.FirstName}' \nauf eventuelle Doppelgänger prüfen!";
                    _InfoPanelNewPatient.Appearance.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    _InfoPanelNewPatient.Text = $"Erfasse hier eine neue Person namens '{_PatientValidator.LastName} {_PatientValidator.FirstName}'.";
                    _InfoPanelNewPatient.Appearance.ForeColor = System.Drawing.Color.Blue;
                }

            }
            // Places the label 24 pixels right of the button and centres it vertically on it.
            // Example: button at top 42, height 32, label height 16 gives top 42 + (32 - 16) / 2 =
            // 50.
            _InfoPanelNewPatient.Left = _BtnAddPatient.Right + 24;
            _InfoPanelNewPatient.Top = _BtnAddPatient.Top + (_BtnAddPatient.Height - _InfoPanelNewPatient.Height) / 2;
            pShowFlyoutNewPatientPanel();
        }

        void pHideNewPatientInfo()
        {
            pHideFlyoutNewPatientPanel();
            _GridViewPatients.Appearance.Empty.Options.UseBackColor = false;
        }

        /// <summary>
        /// CloseOnOuterClick is off so clicks in the grid while typing do not dismiss the hint; the
        /// popup form is made 80 percent opaque when shown.
        /// </summary>
        void pInitializeFlyoutPanel()
        {
            _HorizFlyoutPanel.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Bottom;
            _HorizFlyoutPanel.Options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.Fade;
            _HorizFlyoutPanel.Appearance.BackColor = Color.LightYellow;
            _HorizFlyoutPanel.Appearance.Options.UseBackColor = true;
            _HorizFlyoutPanel.Shown += (s, e) =>
            {
                var objectInfo = (s as FlyoutPanel).GetCurrentObjectInfo();
                if (objectInfo != null)
                    objectInfo.Form.Opacity = 0.8;
            };
            _HorizFlyoutPanel.Options.CloseOnOuterClick = false;
        }

        /// <summary>
        /// Shows the popup only if hidden, so repeated validator changes update texts without
        /// reopening it.
        /// </summary>
        void pShowFlyoutNewPatientPanel()
        {
            if (!_HorizFlyoutPanel.Visible)
            {
                _BtnAddPatient.Visible = _InfoPanelNewPatient.Visible = true;
                _HorizFlyoutPanel.ShowPopup();
            }
        }

        void pHideFlyoutNewPatientPanel()
        {
            _BtnAddPatient.Visible = _InfoPanelNewPatient.Visible = false;
            if (_HorizFlyoutPanel.Visible) _HorizFlyoutPanel.HidePopup();
        }
        #endregion
        #endregion

        #region Drag & Drop
        #region Appearance

        /// <summary>
        /// Off by default; pGridPatientMouseMove checks it before starting any drag.
        /// </summary>
        [DefaultValue(false)]
        public virtual bool AllowDrag { get; set; }
        #endregion
        #region Events
        /// <summary>
        /// Every press resets drag state; a drag candidate is recorded only for a plain left click
        /// on a data row, so presses with modifier keys never start a drag.
        /// </summary>
        void pGridPatientMouseDown(object sender, MouseEventArgs e)
        {
            pResetDraggingInfo();
            GridHitInfo hitInfo = (sender as GridView).CalcHitInfo(new Point(e.X, e.Y));
            if (ModifierKeys != Keys.None) return;

            if (e.Button == MouseButtons.Left && hitInfo.InRow && (hitInfo.HitTest != GridHitTest.GroupRowExpandButton))
                if (hitInfo.RowHandle > -1)
                    _DragHitInfo = hitInfo;
        }

        void pResetDraggingInfo()
        {
            _DragHitInfo = null;
            _IsDraggedOut = false;
        }

        /// <summary>
        /// A drag starts once the pointer leaves a rectangle of the system drag size centred on the
        /// press point, e.g. with a 4 by 4 drag size, moving more than 2 pixels in any direction;
        /// the payload is the JoinList of selected OIDs.
        /// </summary>
        void pGridPatientMouseMove(object sender, MouseEventArgs e)
        {
            if (Disposing || _Disposed) return;
            if (!AllowDrag) return;

            GridView gridView = sender as GridView;
            if (e.Button == MouseButtons.Left && _DragHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                Rectangle r = new Rectangle(new Point(_DragHitInfo.HitPoint.X - dragSize.Width / 2, _DragHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                if (!r.Contains(new Point(e.X, e.Y)))
                {
                    gridView.GridControl.DoDragDrop(pGetSelectedPatients(), DragDropEffects.All);
                    _DragHitInfo = null;
                }
            }
        }
        /// <summary>
        /// Maps selected row handles to their OID cell values, preserving selection order.
        /// </summary>
        JoinList<int> pGetSelectedPatients()
        {
            JoinList<int> selectedPatients = new JoinList<int>();
            foreach (int handle in pGetSelectedRows())
                selectedPatients.Add(Convert.ToInt32(_GridViewPatients.GetRowCellValue(handle, "OID")));
            return selectedPatients;
        }

        /// <summary>
        /// Skips the filter-row handle and int.MinValue so only real rows are returned.
        /// </summary>
        JoinList<int> pGetSelectedRows()
        {
            JoinList<int> selectedRows = new JoinList<int>();
            int[] handles = _GridViewPatients.GetSelectedRows();
            if (handles == null) return null;
            int l = handles.Length;
            for (int y = 0; y < l; y++)
                if ((handles[y] != GridControl.AutoFilterRowHandle) & (handles[y] != int.MinValue))
                    selectedRows.Add(handles[y]);
            return selectedRows;
        }

        void pGridPatientDragLeave(object sender, EventArgs e)
        {
            _IsDraggedOut = true;
        }

        /// <summary>
        /// Shows a Move cursor only while a drag that started here is still over this grid; once it
        /// left, drops back onto the grid are refused.
        /// </summary>
        void pGridPatientDragOver(object sender, DragEventArgs e)
        {
            if (!_IsDraggedOut & (_DragHitInfo != null)) e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Releasing the mouse or dropping ends any pending drag candidate.
        /// </summary>
        void pGridPatientMouseUp(object sender, MouseEventArgs e)
        {
            pResetDraggingInfo();
        }

        void pGridPatientDragDrop(object sender, DragEventArgs e)
        {
            pResetDraggingInfo();
        }
        #endregion
        #endregion

        #region _UC_PatientList_Msg
        /// <summary>
        /// Builds a new subscription set on each read, registering handlers for name lookups and
        /// for newly created patients.
        /// </summary>
        public override Abonnements MsgSubscription
        {
            get
            {
                Abonnements abonnements = new Abonnements();
                abonnements.AddAbonnement(new Abonnement(typeof(MsgGetPatientName), new MsgForYou<MsgGetPatientName>(pMsgForMe)));
                abonnements.AddAbonnement(new Abonnement(typeof(MsgNewPatientCreated), new MsgForYou<MsgNewPatientCreated>(pMsgForMe)));
                return abonnements;
            }
        }

        /// <summary>
        /// Fills the name only when the message carries none yet, so a name supplied elsewhere is
        /// kept; GetPatientName's permission check still applies.
        /// </summary>
        void pMsgForMe(MsgGetPatientName msg)
        {
            if (String.IfNull(msg.PatientName, false).Trim().Equals(string.Empty))
                msg.PatientName = GetPatientName(msg.PatientOid);
        }

        void pMsgForMe(MsgNewPatientCreated msg)
        {
            // Reloads the list, keeping the current therapist restriction.
            LoadAndRefreshDataView(_TherapistGuid);
        }
        #endregion

        #region Component Designer generated code
        private SimpleButton _BtnSearchPatient;
        private GridControl _GridPatients;
        private GridView _GridViewPatients;
        private FlyoutPanel _HorizFlyoutPanel;
        private LabelControl _InfoPanelNewPatient;
        private SimpleButton _BtnAddPatient;
        private LabelControl _InfoPanelExistingPatient;
        private IContainer components = null;

        /// <summary>
        /// Designer components are disposed first, then pDispose handles this control's own cleanup
        /// and base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            pDispose(disposing);
        }

        private void InitializeComponent()
        {
            _BtnSearchPatient = new SimpleButton();
            _GridPatients = new GridControl();
            _GridViewPatients = new GridView();
            _HorizFlyoutPanel = new FlyoutPanel();
            _InfoPanelExistingPatient = new LabelControl();
            _InfoPanelNewPatient = new LabelControl();
            _BtnAddPatient = new SimpleButton();
            ((ISupportInitialize)_GridPatients).BeginInit();
            ((ISupportInitialize)_GridViewPatients).BeginInit();
            ((ISupportInitialize)_HorizFlyoutPanel).BeginInit();
            _HorizFlyoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _BtnSearchPatient
            // 
            _BtnSearchPatient.AllowFocus = false;
            _BtnSearchPatient.Appearance.BackColor = Color.Transparent;
            _BtnSearchPatient.Appearance.Options.UseBackColor = true;
            _BtnSearchPatient.ButtonStyle = BorderStyles.UltraFlat;
            _BtnSearchPatient.ImageOptions.Location = ImageLocation.MiddleCenter;
            _BtnSearchPatient.Location = new Point(1, 118);
            _BtnSearchPatient.Name = "_BtnSearchPatient";
            _BtnSearchPatient.ShowFocusRectangle = DefaultBoolean.False;
            _BtnSearchPatient.Size = new Size(23, 23);
            _BtnSearchPatient.TabIndex = 37;
            _BtnSearchPatient.TabStop = false;
            // 
            // _GridPatients
            // 
            _GridPatients.AllowDrop = true;
            _GridPatients.Dock = DockStyle.Fill;
            _GridPatients.Location = new Point(0, 0);
            _GridPatients.MainView = _GridViewPatients;
            _GridPatients.Margin = new Padding(3, 4, 3, 4);
            _GridPatients.Name = "_GridPatients";
            _GridPatients.Size = new Size(846, 415);
            _GridPatients.TabIndex = 35;
            _GridPatients.ViewCollection.AddRange(new BaseView[] { _GridViewPatients });
            // 
            // _GridViewPatients
            // 
            _GridViewPatients.BorderStyle = BorderStyles.NoBorder;
            _GridViewPatients.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            _GridViewPatients.GridControl = _GridPatients;
            _GridViewPatients.HorzScrollVisibility = ScrollVisibility.Never;
            _GridViewPatients.IndicatorWidth = 24;
            _GridViewPatients.Name = "_GridViewPatients";
            _GridViewPatients.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            _GridViewPatients.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            _GridViewPatients.OptionsBehavior.AutoPopulateColumns = false;
            _GridViewPatients.OptionsBehavior.Editable = false;
            _GridViewPatients.OptionsCustomization.AllowColumnMoving = false;
            _GridViewPatients.OptionsCustomization.AllowGroup = false;
            _GridViewPatients.OptionsCustomization.AllowQuickHideColumns = false;
            _GridViewPatients.OptionsFilter.AllowFilterEditor = false;
            _GridViewPatients.OptionsFilter.MRUColumnFilterListCount = 10;
            _GridViewPatients.OptionsFind.AllowFindPanel = false;
            _GridViewPatients.OptionsMenu.EnableFooterMenu = false;
            _GridViewPatients.OptionsMenu.EnableGroupPanelMenu = false;
            _GridViewPatients.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            _GridViewPatients.OptionsMenu.ShowAutoFilterRowItem = false;
            _GridViewPatients.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            _GridViewPatients.OptionsMenu.ShowGroupSortSummaryItems = false;
            _GridViewPatients.OptionsMenu.ShowSplitItem = false;
            _GridViewPatients.OptionsView.BestFitMaxRowCount = 100;
            _GridViewPatients.OptionsView.ShowAutoFilterRow = true;
            _GridViewPatients.OptionsView.ShowGroupExpandCollapseButtons = false;
            _GridViewPatients.OptionsView.ShowGroupPanel = false;
            _GridViewPatients.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            _GridViewPatients.ScrollStyle = ScrollStyleFlags.LiveVertScroll;
            // 
            // _HorizFlyoutPanel
            // 
            _HorizFlyoutPanel.Appearance.Options.UseBackColor = true;
            _HorizFlyoutPanel.Controls.Add(_InfoPanelExistingPatient);
            _HorizFlyoutPanel.Controls.Add(_InfoPanelNewPatient);
            _HorizFlyoutPanel.Controls.Add(_BtnAddPatient);
            _HorizFlyoutPanel.Location = new Point(30, 222);
            _HorizFlyoutPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            _HorizFlyoutPanel.Margin = new Padding(4);
            _HorizFlyoutPanel.Name = "_HorizFlyoutPanel";
            _HorizFlyoutPanel.OwnerControl = this;
            _HorizFlyoutPanel.Size = new Size(795, 117);
            _HorizFlyoutPanel.TabIndex = 41;
            // 
            // _InfoPanelExistingPatient
            // 
            _InfoPanelExistingPatient.Appearance.Options.UseTextOptions = true;
            _InfoPanelExistingPatient.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            _InfoPanelExistingPatient.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _InfoPanelExistingPatient.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _InfoPanelExistingPatient.BorderStyle = BorderStyles.NoBorder;
            _InfoPanelExistingPatient.Location = new Point(32, 8);
            _InfoPanelExistingPatient.Name = "_InfoPanelExistingPatient";
            _InfoPanelExistingPatient.Size = new Size(761, 16);
            _InfoPanelExistingPatient.TabIndex = 43;
            _InfoPanelExistingPatient.Text = "info";
            // 
            // _InfoPanelNewPatient
            // 
            _InfoPanelNewPatient.Appearance.Options.UseTextOptions = true;
            _InfoPanelNewPatient.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            _InfoPanelNewPatient.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _InfoPanelNewPatient.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _InfoPanelNewPatient.BorderStyle = BorderStyles.NoBorder;
            _InfoPanelNewPatient.Location = new Point(230, 50);
            _InfoPanelNewPatient.Name = "_InfoPanelNewPatient";
            _InfoPanelNewPatient.Size = new Size(550, 16);
            _InfoPanelNewPatient.TabIndex = 42;
            _InfoPanelNewPatient.Text = "info";
            _InfoPanelNewPatient.Visible = false;
            // 
            // _BtnAddPatient
            // 
            _BtnAddPatient.AllowFocus = false;
            _BtnAddPatient.ButtonStyle = BorderStyles.UltraFlat;
            _BtnAddPatient.Location = new Point(32, 42);
            _BtnAddPatient.Name = "_BtnAddPatient";
            _BtnAddPatient.ShowFocusRectangle = DefaultBoolean.False;
            _BtnAddPatient.Size = new Size(178, 32);
            _BtnAddPatient.TabIndex = 41;
            _BtnAddPatient.TabStop = false;
            _BtnAddPatient.Text = "Neue Person erfassen";
            _BtnAddPatient.Visible = false;
            // 
            // PatientList
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_HorizFlyoutPanel);
            Controls.Add(_BtnSearchPatient);
            Controls.Add(_GridPatients);
            Name = "PatientList";
            Size = new Size(846, 415);
            ((ISupportInitialize)_GridPatients).EndInit();
            ((ISupportInitialize)_GridViewPatients).EndInit();
            ((ISupportInitialize)_HorizFlyoutPanel).EndInit();
            _HorizFlyoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
