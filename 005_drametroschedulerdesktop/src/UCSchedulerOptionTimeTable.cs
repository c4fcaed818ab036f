/*
 * Lets the user pick a resource, pick one of its time tables, and mark spans of the work week as
 * work or free time. Picking a resource fills the time-table list. Picking a list entry loads or
 * reuses a cached EditableWorkTimes in _ActualWorkTimes, and pCustomDrawTimeCell colours every
 * scheduler cell from it. Edits stay in _EditedWorkTimes until Save accepts and commits all of
 * them, or Undo drops them. Initialize must run after construction, because it wires the data
 * handlers and triggers the first load. The popups create or delete time tables and commit
 * immediately through LCDBMinister.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;

using drametro.ctrl;
using drametro.repository;
using drametro.helper;


namespace drametro.scheduler.desktop {

    partial class UCSchedulerOptionTimeTable : BaseControl {
        #region Local Variables

        /// <summary>
        /// Note text for the default time table; pRefreshUI switches _NotePanel between this and
        /// _InfoText depending on whether the shown table is the default.
        /// </summary>
        private string _DefaultText = "\nDas ist der Standard-Zeitplan. Er ist nicht änderbar.\nFür Anpassungen erstelle bitte einen neuen Zeitplan.\n ";
        private string _InfoText = "\n1. Wähle zuerst die Tageszeit aus indem du den Zeitraum markierst.\n   (Auswahl aufziehen bei gedrückter Maustaste / Finger)\n2. Dann lege die Auswahl als Arbeits- oder Freizeit fest.\n ";

        /// <summary>
        /// Flag if control is initialized
        /// </summary>
        private bool _Initialized = false;

        /// <summary>
        /// Flag if an ListTimeTable is loading
        /// </summary>
        private bool _ListTimeTableLoading = false;

        /// <summary>
        /// Collection with all time tables and their associated edited time 
        /// tables
        /// </summary>
        private Dictionary<LCTimeTable, EditableWorkTimes> _EditedWorkTimes = 
            new Dictionary<LCTimeTable, EditableWorkTimes>();

        /// <summary>
        /// EditableWorkTimes, which contains the LCTimeTable, currently 
        /// displayed in the scheduler control
        /// </summary>
        private EditableWorkTimes _ActualWorkTimes;

        /// <summary>
        /// Flag of the scheduler view should show a selection
        /// </summary>
        private bool _ShowSelection = false;

        /// <summary>
        /// Flag if cached edits exist that are neither saved nor undone
        /// </summary>
        private bool _HasPendingEdits = false;

        #endregion

        #region Set / Get

        #endregion

        #region internal Initialization

        #region Constructor

        /// <summary>
        /// Builds the layout only; loading resources and time tables is left to Initialize.
        /// </summary>
        public UCSchedulerOptionTimeTable() {
            InitializeComponent();

            // At design time stop after layout, so the popup wiring below, which reads images from
            // Repository.Shared, does not run in the designer.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
                return;

            // On every resize the resource container ends at the bottom of the time-table caption,
            // so the top-docked toolbar below follows directly after it.
            Resize += (s, e) => _ContainerResource.Height = _CaptionTimeTables.Bottom;
            _WarningPanel.Visible = false;

            pDelegateBtnNewTimeTable();
            pDelegateBtnDeleteTimeTable();
        }

        #endregion

        #region internal Initialize

        /// <summary>
        /// Runs once, guarded by _Initialized. The finally block sets the flag even if a step
        /// throws, so a second call never retries. The flag must be true before SelectedIndex
        /// changes, because pListTimeTableSelectedIndexChanged ignores calls until then. Changing
        /// the index alters the edit value, which runs pResourceComboEditValueChanged and loads the
        /// list.
        /// </summary>
        internal void Initialize() {
            if (_Initialized)
                return;

            try {
                pInitializeResourceCombo();
                pInitializeScheduler();
                pInitializeListTimeTable();

                _BtnMakeWorkTime.Click += pBtnMakeWorkTimeClick;
                _BtnRemoveWorkTime.Click += pBtnRemoveWorkTimeClick;
            }
            finally {
                _Initialized = true;
                _ResourceComboBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Therapist resources are always loaded, and room resources only for admin users. The
        /// change handler is attached after the items are added, so filling the combo does not call
        /// it.
        /// </summary>
        private void pInitializeResourceCombo() {
            _ResourceComboBox.Properties.AllowFocused = false;

            ResourceComboBoxInitializer.LoadCurrentTherapistResources(
                _ResourceComboBox.Properties, "Meine Ressource");

            if (LCSession.CurrentSession.CalendarUser.IsAdmin) {
                ResourceComboBoxInitializer.LoadRoomResources(
                    _ResourceComboBox.Properties, "Räume | Geräte");
            }

            _ResourceComboBox.EditValueChanged += pResourceComboEditValueChanged;
        }
        /// <summary>
        /// Every list row gets the resource combo's height, 34 pixels in the layout, so rows match
        /// the combo.
        /// </summary>
        private void pInitializeListTimeTable() {
            _ListTimeTable.MeasureItem += (s, e) => {
                e.ItemHeight = _ResourceComboBox.Height;
            };
            _ListTimeTable.SelectedIndexChanged += pListTimeTableSelectedIndexChanged;
        }

        /// <summary>
        /// An empty WorkTime stops the scheduler's own work-time shading, leaving all cell colours
        /// to pCustomDrawTimeCell. The view opens scrolled to 07:00.
        /// </summary>
        private void pInitializeScheduler() {
            _Scheduler.WorkWeekView.WorkTime = TimeOfDayInterval.Empty;
            _Scheduler.WorkWeekView.TopRowTime = TimeSpan.FromHours(7);
            _Scheduler.CustomDrawDayHeader += (s, e) => {
                SchedulerHeader sh = e.ObjectInfo as SchedulerHeader;
                if (sh == null)
                    return;

                // Day headers show only the weekday abbreviation, because the time table depends
                // on the weekday and not on a date.
                DateTime today = sh.Interval.Start.Date;
                sh.Caption = today.ToString("ddd");

                // Am Sonntag ist die Horizontale ausgefüllt mit weissem DayHeader
                if (DateTimeHelper.DayOfWeekEU(today) == 7)
                    SchedulerDayHeaderPainter.FormatDayHeaderCaption(sh);

            };

            _Scheduler.CustomDrawTimeCell += pCustomDrawTimeCell;

            _Scheduler.MouseDown += pSchedulerMouseDown;

            // The scheduler's context menu is emptied, so right-click offers no appointment
            // commands.
            _Scheduler.PopupMenuShowing += (s, e) => {
                e.Menu.Items.Clear();
            };
            // A colour scheme change repaints the cells and recolours the two buttons.
            ResourceRepository.Repository.SchedulerColorSchemaChanged += () => pRefreshUI();
        }

        #endregion
        #endregion
        #region private Properties

        /// <summary>
        /// Returns null when nothing is selected, or when the selected item's Value is not an
        /// LCResource.
        /// </summary>
        private LCResource CurrentResource {
            get {
                if (_ResourceComboBox.SelectedItem == null)
                    return null;

                return (_ResourceComboBox.SelectedItem 
                      as DevExpress.XtraEditors.Controls.ComboBoxItem).Value 
                      as LCResource;
            }
        }

        #endregion
        #region private Methods

        #region Event Handler

        /// <summary>
        /// An item without an LCResource does not load anything. A OneTickTimer moves the selection
        /// one index further on a later tick, which runs this handler again, until an LCResource
        /// item is reached.
        /// </summary>
        void pResourceComboEditValueChanged(object sender, EventArgs e) {
            if (CurrentResource == null) {
                OneTickTimer jumpToSecondItem = new OneTickTimer(() => {
                    _ResourceComboBox.SelectedIndex += 1;
                });
            }
            else
                pListTimeTableForThisResource(CurrentResource);
        }

        /// <summary>
        /// Rebuilds the list with the default time table first, then the resource's own tables in
        /// collection order. _ListTimeTableLoading keeps the selection handler quiet while filling.
        /// The finally block then selects the last entry, so the handler runs once. Example: a
        /// resource with two tables gives three items, and index 2 is selected; a resource with
        /// none selects the default at index 0.
        /// </summary>
        private void pListTimeTableForThisResource(LCResource resource) {
            try {
                _ListTimeTableLoading = true;

                _ListTimeTable.Items.Clear();

                _ListTimeTable.Items.Add(LCTimeTable.DefaultTimeTable);

                foreach (LCTimeTable tt in resource.Coll_LCTimeTable)
                    _ListTimeTable.Items.Add(tt);

                // Resetting to -1 makes the final assignment a real change from -1, so
                // SelectedIndexChanged fires even if the new index equals the old one.
                _ListTimeTable.SelectedIndex = -1;
            }
            finally {
                _ListTimeTableLoading = false;
                _ListTimeTable.SelectedIndex = _ListTimeTable.Items.Count-1;
                _WarningPanel.Visible = false;
            }
        }

        /// <summary>
        /// The optional parameters let Undo call this directly. The cache is keyed by the
        /// LCTimeTable instance, so returning to a table reuses the same EditableWorkTimes with its
        /// unsaved changes, and the first visit creates it.
        /// </summary>
        private void pListTimeTableSelectedIndexChanged(object sender = null, EventArgs e = null) {
            if (!_Initialized || _ListTimeTableLoading)
                return;

            if (!_EditedWorkTimes.ContainsKey((LCTimeTable)_ListTimeTable.SelectedItem)) {
                _ActualWorkTimes = new EditableWorkTimes((LCTimeTable)_ListTimeTable.SelectedItem);

                _EditedWorkTimes.Add((LCTimeTable)_ListTimeTable.SelectedItem, _ActualWorkTimes);
            }
            else
                _ActualWorkTimes = _EditedWorkTimes[(LCTimeTable)_ListTimeTable.SelectedItem];

            _ShowSelection = false;

            pRefreshUI();
        }

        /// <summary>
        /// LayoutChanged forces the week view to redraw its cells. The light cell colour marks work
        /// time on the make button, and the normal one marks free time on the remove button,
        /// matching the cell colours.
        /// </summary>
        private void pRefreshUI() {
            _Scheduler.WorkWeekView.LayoutChanged();

            SchedulerColorSchema cs = ResourceRepository.Repository.ResourceColorSchema();
            _BtnMakeWorkTime.BackColor = cs.CellLight;
            _BtnRemoveWorkTime.BackColor = cs.Cell;

            if (CurrentResource == null) return;

            _BtnRemoveWorkTime.Enabled = 
            _RemoveTimeTablePopUp.Enabled = 
            _BtnMakeWorkTime.Enabled = !_ActualWorkTimes.IsDefault;

            if (_ActualWorkTimes.IsDefault) {
                // Save and Undo are disabled on the default table, but their state is kept in
                // _HasPendingEdits. Example: edit table A so Save is enabled, then select the
                // default; the flag becomes true and both buttons turn off. Selecting A again
                // turns them back on.
                _HasPendingEdits = _HasPendingEdits || _ButtonSave.Enabled;
                _ButtonUndo.Enabled = _ButtonSave.Enabled = false;
                _NotePanel.Text = _DefaultText;
                _NotePanel.ChangeForeColor(Repository.Shared.Color[DefaultAppColors.WarningColor]);
            } else {
                if (_HasPendingEdits)
                    _ButtonUndo.Enabled = _ButtonSave.Enabled = true;
                _NotePanel.Text = _InfoText;
                _NotePanel.ChangeForeColor(Repository.Shared.Color[DefaultAppColors.FontColor]);
            }
        }

        /// <summary>
        /// Each cell is tested as its weekday plus time-of-day span, and pGetEndOfInterval turns a
        /// cell ending at midnight into 24:00.
        /// </summary>
        private void pCustomDrawTimeCell(object sender, CustomDrawObjectEventArgs e) {
            if (_ActualWorkTimes == null)
                return;

            TimeCell timeCell = e.ObjectInfo as TimeCell;
            if (timeCell == null) return;

            // The timeCell is a TimeCell so accoring to the actual work time's
            // are the colors to be set.
            SchedulerColorSchema cs = ResourceRepository.Repository.ResourceColorSchema();

            if (_ActualWorkTimes.IsWorkTime(DateTimeHelper.DayOfWeekEU(timeCell.Interval.Start),
                                            new TimeOfDayInterval(timeCell.Interval.Start.TimeOfDay,
                                                                  pGetEndOfInterval(timeCell.Interval))))
                timeCell.Appearance.BackColor = cs.CellLight;
            else
                timeCell.Appearance.BackColor = cs.Cell;

            // The selection is drawn only after a mouse-down, only on an editable table, and only
            // within one day. The check uses a moment one second inside the cell. Example: for a
            // selection 08:00–09:00, a cell at 08:30 tests 08:30:01 and is selected, and a cell at
            // 09:00 tests 09:00:01 and is not.
            if (_ShowSelection)
                timeCell.Selected = !_ActualWorkTimes.IsDefault && _Scheduler.SelectedInterval.SameDay &&
                                    _Scheduler.SelectedInterval.Contains(timeCell.Interval.Start.AddSeconds(1));
            else
                timeCell.Selected = false;
        }

        /// <summary>
        /// A mouse-down turns on selection drawing, and Refresh repaints the cells so the new
        /// selection shows.
        /// </summary>
        private void pSchedulerMouseDown(object sender, MouseEventArgs e) {
            _ShowSelection = true;
            _Scheduler.Refresh();
        }

        /// <summary>
        /// Acts only on a shown, same-day selection. The selection becomes a weekday plus
        /// time-of-day span that is added to the cached copy; nothing is written until SaveChanges.
        /// Hiding the selection afterwards stops it being applied twice.
        /// </summary>
        private void pBtnMakeWorkTimeClick(object sender, EventArgs e) {
            if (!_ShowSelection) return;
            if (!_Scheduler.SelectedInterval.SameDay) return;

            if (_ActualWorkTimes == null) return;

            _ActualWorkTimes.AddWorkTime(DateTimeHelper.DayOfWeekEU(_Scheduler.SelectedInterval.Start), 
                new TimeOfDayInterval(_Scheduler.SelectedInterval.Start.TimeOfDay, 
                                      pGetEndOfInterval(_Scheduler.SelectedInterval)));
            _ButtonSave.Enabled = _ButtonUndo.Enabled = true;

            _ShowSelection = false;
            pRefreshUI();
        }

        /// <summary>
        /// Mirrors pBtnMakeWorkTimeClick, but removes the span from the cached copy instead of
        /// adding it.
        /// </summary>
        private void pBtnRemoveWorkTimeClick(object sender, EventArgs e) {
            if (!_ShowSelection) return;
            if (!_Scheduler.SelectedInterval.SameDay) return;

            if (_ActualWorkTimes == null) return;

            _ActualWorkTimes.RemoveWorkTime(DateTimeHelper.DayOfWeekEU(_Scheduler.SelectedInterval.Start), 
                new TimeOfDayInterval(_Scheduler.SelectedInterval.Start.TimeOfDay, 
                                      pGetEndOfInterval(_Scheduler.SelectedInterval)));
            _ButtonSave.Enabled = _ButtonUndo.Enabled = true;

            _ShowSelection = false;
            pRefreshUI();
        }

        /// <summary>
        /// A same-day interval ending at midnight has End.TimeOfDay 00:00, which would place its
        /// end before its start, so one day (24:00) is returned instead. Example: 22:00 to next
        /// 00:00 gives 22:00–24:00. An interval starting in hour 0 keeps its End.TimeOfDay.
        /// </summary>
        private TimeSpan pGetEndOfInterval(TimeInterval interval) {
            if (interval.SameDay && interval.Start.Hour > 0 && interval.End.Hour == 0)
                return TimeSpan.Parse("1.00:00:00");
            else
                return interval.End.TimeOfDay;
        }

        #endregion

        #region New
        private void pDelegateBtnNewTimeTable() {
            _NewTimeTablePopUp.Properties.Buttons[0].ImageOptions.SvgImage = Repository.Shared.Svg["coll_add"];
            _NewTimeTablePopUp.Properties.Buttons[0].ImageOptions.SvgImageSize = new Size(24,24);

            // Each opening of the popup resets its fields.
            _NewTimeTablePopUp.QueryPopUp += (s, e) => {
                pInitializeNewTimeTablePopUp();
            };

            // OK is re-evaluated whenever the date or the name changes.
            _DateEditGueltigAb.EditValueChanged += (s, e) => {
                _UCNewTimeTablePanel.ChangeButtonEnabled(GALVEFENButtonPanel.CmdButtonKeyOK, pIsValidTTName());
            };

            _NewTimeTableName.EditValueChanged += (s, e) => {
                _UCNewTimeTablePanel.ChangeButtonEnabled(GALVEFENButtonPanel.CmdButtonKeyOK, pIsValidTTName());
            };

            // Adds a table valid from the chosen date with default work time, names it, commits
            // and reloads the list, which selects the last entry. Any exception shows the same
            // duplicate-date warning for 12 seconds.
            _UCNewTimeTablePanel.OKClicked += () => {
                try {
                    if (!pIsValidTTName()) return;

                    LCTimeTable tt = CurrentResource.AddTimeTable(_DateEditGueltigAb.DateTime);
                    tt.AddDefaultWorkTime();

                    // The name is cleaned the same way as in pIsValidTTName, trimmed and with
                    // apostrophes removed.
                    string editValue = _NewTimeTableName.EditValue as string;
                    if (!string.IsNullOrEmpty(editValue)) {
                        editValue = editValue.Trim();
                        editValue = editValue.Replace("'", "");
                    }

                    tt.Name = editValue;

                    LCDBMinister.CommitChanges();

                    pListTimeTableForThisResource(CurrentResource);
                }
                catch (Exception ex) {
                    _WarningPanel.Text = string.Format(
                        "Für den {0} ist bereits ein Zeitplan vorhanden.\n" +
                        "Je Gültigkeitsdatum kann nur ein Zeitplan zugeordnet werden.",
                        _DateEditGueltigAb.DateTime.ToShortDateString());
                    _WarningPanel.Visible = true;
                    OneTickTimer hideWarningTimer = new OneTickTimer(12000, () => {
                        _WarningPanel.Visible = false;
                    });
                }

            };

        }

        /// <summary>
        /// Today's date and an empty name make OK disabled until the user enters a name.
        /// </summary>
        private void pInitializeNewTimeTablePopUp() {
            _DateEditGueltigAb.DateTime = DateTime.Today;
            _NewTimeTableName.EditValue = null;

            _UCNewTimeTablePanel.ChangeButtonEnabled(GALVEFENButtonPanel.CmdButtonKeyOK, false);
            _UCNewTimeTablePanel.ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyOK, 
                                                     "Erstellt einen neuen Zeitplan");
            _UCNewTimeTablePanel.ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyCancel, 
                                                     "Abbrechen: Keinen neuen Zeitplan anlegen");

            _UCNewTimeTablePanel.Visible = true;
            _WarningPanel.Visible = false;
        }

        /// <summary>
        /// Valid only if the date is not before today and the name is non-empty after trimming and
        /// removing apostrophes. Example: "  ''  " becomes "" and fails; "Sommer" dated yesterday
        /// fails too.
        /// </summary>
        private bool pIsValidTTName() {
            if (_DateEditGueltigAb.DateTime < DateTime.Today)
                return false;

            string editValue = _NewTimeTableName.EditValue as string;
            if (!string.IsNullOrEmpty(editValue)) {
                editValue = editValue.Trim();
                editValue = editValue.Replace("'", "");
                if (!string.IsNullOrEmpty(editValue))
                    return true;
            }

            return false;
        }

        #endregion
        #region Delete

        private void pDelegateBtnDeleteTimeTable() {
            _RemoveTimeTablePopUp.Properties.Buttons[0].ImageOptions.SvgImage = Repository.Shared.Svg["action_trash"];
            _RemoveTimeTablePopUp.Properties.Buttons[0].ImageOptions.SvgImageSize = new Size(24, 24);

            _RemoveTimeTablePopUp.QueryPopUp += (s, e) => {
                // The popup cannot open for the default time table.
                e.Cancel = _ActualWorkTimes.TimeTable.IsDefault;
                if (e.Cancel) return;

                pInitializeDeleteTimeTablePopUp();
            };

            // Removes the shown table from the resource, commits and reloads the list.
            _UCDeleteTimeTablePanel.OKClicked += () => {
                try {
                    CurrentResource.Coll_LCTimeTable.Remove(_ActualWorkTimes.TimeTable);

                    LCDBMinister.CommitChanges();

                    pListTimeTableForThisResource(CurrentResource);
                }
                catch (Exception ex) {
                    // The reload runs first because it hides _WarningPanel; setting the text
                    // afterwards keeps the warning visible.
                    pListTimeTableForThisResource(CurrentResource);
                    _WarningPanel.Text = "Der Zeitplan konnte nicht gelöscht werden.\n" + ex.Message;
                    _WarningPanel.Visible = true;
                    OneTickTimer hideWarningTimer = new OneTickTimer(12000, () => {
                        _WarningPanel.Visible = false;
                    });
                }
            };

        }

        private void pInitializeDeleteTimeTablePopUp() {
            _UCDeleteTimeTablePanel.ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyOK,
                                                     "Löscht diesen Zeitplan unwiederbringlich");
            _UCDeleteTimeTablePanel.ChangeButtonToolTip(GALVEFENButtonPanel.CmdButtonKeyCancel,
                                                     "Abbrechen: Zeitplan nicht löschen");

            _UCDeleteTimeTablePanel.Visible = true;
            _WarningPanel.Visible = false;
        }

        #endregion
        #region Save / Undo

        private void pButtonSave_Click(object sender, EventArgs e) {
            SaveChanges();
        }

        /// <summary>
        /// Accepts every cached table, including tables not currently shown, then commits once. The
        /// cache entries are kept, so later edits continue on the same objects.
        /// </summary>
        internal void SaveChanges() {
            foreach (var kvp in _EditedWorkTimes) {
                kvp.Value.Accept();
            }

            LCDBMinister.CommitChanges();

            _HasPendingEdits = false;
            _ButtonSave.Enabled = _ButtonUndo.Enabled = false;
        }

        /// <summary>
        /// Clearing the cache drops the edits on all tables. Calling the selection handler then
        /// builds a fresh EditableWorkTimes for the shown table before the repaint.
        /// </summary>
        private void pButtonUndo_Click(object sender, EventArgs e) {
            _EditedWorkTimes.Clear();

            pListTimeTableSelectedIndexChanged();

            _Scheduler.Refresh();

            _HasPendingEdits = false;
            _ButtonSave.Enabled = _ButtonUndo.Enabled = false;
        }

        #endregion
        #endregion    
    }
}
