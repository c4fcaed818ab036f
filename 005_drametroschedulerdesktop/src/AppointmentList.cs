/*
 * Shows appointments from the shared scheduler collection in a grid and filters them with criteria
 * from a FilterGenerator, which both the ribbon menu minister and the calendar navigator feed. On
 * its first show the module loads user settings, wires the menu minister's search, print and copy
 * callbacks, binds the grid and then runs the first search. Focus changes in the grid go out as
 * selection messages, and incoming selection messages refocus a matching row; two flags stop these
 * from echoing back and forth. Custom drawing adds type colours and therapist or room icons, with
 * names cached per Oid. Hiding the module writes the layout and filter values back into the
 * session's user settings.
 */
namespace drametro.scheduler.desktop {
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using drametro.helper;
    using DevExpress.Xpo;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraLayout;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraDataLayout;
    using DevExpress.XtraEditors;
    using DevExpress.XtraScheduler;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Localization;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using AppointmentType = drametro.scheduler.AppointmentType;

    /// <summary>
    /// Terminliste.
    /// </summary>
    internal class AppointmentList : BaseModule {

        /// <summary>
        /// Der Standardtext in der Info-Leiste.
        /// </summary>
        private const string _DefaultInfoText = "Gib mindestens ein Kriterium für die Suche vorhandener Termine an und drücke dann die [Enter]-Taste";

        /// <summary>
        /// Created on the first ShowModule, so ShowRibbonPages, HideRibbonPages, SetFilter and the
        /// other calls through this field depend on that first show having run.
        /// </summary>
        private AppointmentListMenuMinister _MenuMinister;
        private DevExpress.XtraGrid.GridControl _GridAppointmentSearch;
        private DevExpress.XtraGrid.Views.Grid.GridView _GridViewAppmtSearch;
        private DevExpress.Utils.ImageCollection _ImageCollectionRaum;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerLeftSideBar;
        /// <summary>
        /// Its selection range becomes the date part of the filter once pDelegateDateNavigator has
        /// attached the SelectionChanged handler.
        /// </summary>
        private Calendar _CalendarNavigator;
        private AppointmentSeriesViewer _AppointmentSerienViewer;
        private DevExpress.XtraEditors.LabelControl _LabelWarning;
        private drametro.ctrl.InfoPanel _PanelInfo;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerXO;
        /// <summary>
        /// Both this column and ColumnBeginn bind to the field "Start": one is formatted as a
        /// weekday and date, the other as a short time, and the grid sorts by this one in
        /// descending order.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn ColumnDatum;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnBeginn;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnEnde;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnBetreff;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnTherapist;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnRoom;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnAppointmentType;
        private AppointmentEditor _AppointmentEditor;
        /// <summary>
        /// Bound to "Location" and drawn in bold red; pCustomDrawCell also gives it the
        /// appointment-type background colour.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn ColumnOrder;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnVorname;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnNachname;
        private PanelControl _PanelTop;
        /// <summary>
        /// Initialisier, variiert den Startup-Ablauf zwischen Designer und Programmbetrieb
        /// </summary>
        private bool _IsInitializing = false;
        /// <summary>
        /// Generator für das Filterkriterium aller Suchkriterien
        /// </summary>
        private readonly FilterGenerator _FilterGenerator = new FilterGenerator();

        /// <summary>
        /// Zeigt aktuell, ob dieses Modul Nachrichten sendet um eine Terminauswahl zu senden.
        /// Das ist relevant, weil Nachrichten von anderen Modulen, die das Kalendermodul zur Aktion
        /// auffordern, diese Aktion mindestens zweimal auslösen: Zuerst das Kalendermodul selbst, das
        /// dann noch eine Nachricht sendet und damit auch die eigenen Abonnenten zur Aktion zwingt.
        /// </summary>
        private bool _IsAppMsgSelectAppmtSending = false;

        /// <summary>
        /// Zeigt, ob dieses Modul eine aktuelle Nachricht einer Terminauswahl empfängt.
        /// Das ist relevant, weil Nachrichten von anderen Modulen, ...
        /// <see cref="AppointmentList._IsAppMsgSelectAppmtSending"/>
        /// </summary>
        private bool _IsAppMsgSelectAppmtReceiving = false;

        /// <summary>
        /// Container, in dem die Oid = Key und der Therapeutenname + Raumname als Anzeigetext abgelegt
        /// wird, um in Zeiten, in denen die Datenbank nicht laufen sollte, keinen Datenbankzugriff
        /// tätigen zu müssen.
        /// </summary>
        private readonly Dictionary<int, string> _DicTherapists = new Dictionary<int, string>();

        /// <summary>
        /// Room counterpart of _DicTherapists, filled lazily by pGetRoomNameByOid and keyed by room
        /// Oid.
        /// </summary>
        private readonly Dictionary<int, string> _DicRooms = new Dictionary<int, string>();

        /// <summary>
        /// Designer container; Dispose releases it, which includes the image collection created
        /// with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public AppointmentList() {
            // Builds the designer controls first, because pInitializeXO sets properties on them.
            InitializeComponent();
            pInitializeXO();
        }

        /// <summary>
        /// Initialisiert die Bedienoberfläche.
        /// </summary>
        private void pInitializeXO() {
            this.BorderStyle = BorderStyle.None;
            _PanelInfo.Text = _DefaultInfoText;
            _LabelWarning.Text = "";
            // Multiselect lets the user pick a date range, and pSearchDates turns that range into
            // a filter.
            _CalendarNavigator.Multiselect = true;
            _CalendarNavigator.ShowTodayButton = true;
            pInitializeGridView();
        }

        /// <summary>
        /// Initialisiert das Listview mit den Terminsuchergebnissen.
        /// </summary>
        private void pInitializeGridView() {
            _GridViewAppmtSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // Removes the auto-filter and filter-editor items from the column context menu, so
            // filtering can only come from the FilterGenerator.
            _GridViewAppmtSearch.PopupMenuShowing += (s, e) => {
                if (e.Menu == null) return;
                List<DXMenuItem> zuEntfernen = new List<DXMenuItem>();
                foreach (DXMenuItem item in e.Menu.Items) {
                    // Each item's Tag is cast to GridStringId without a type check, so every item
                    // in this menu must carry such a tag.
                    GridStringId value = (GridStringId)item.Tag;
                    if (value == GridStringId.MenuColumnAutoFilter) zuEntfernen.Add(item); else if (value == GridStringId.MenuColumnFilterEditor) zuEntfernen.Add(item);
                }
                // Items are collected first and removed afterwards, because removing them inside
                // the foreach would change the collection being enumerated.
                zuEntfernen.ForEach(myItem => e.Menu.Items.Remove(myItem));
            };
        }

        /// <summary>
        /// Hinterlegt die GridView-Events.
        /// </summary>
        private void pSubscribeGridViewEvents() {
            // Attached only during the first ShowModule, after the data source is set, so drawing
            // and focus messages start together with real data.
            _GridViewAppmtSearch.CustomDrawCell += pCustomDrawCell;
            _GridViewAppmtSearch.CustomDrawGroupRow += pCustomDrawGroupRow;
            // Focus changes become selection messages through pFocusedRowChanged.
            _GridViewAppmtSearch.FocusedRowChanged += pFocusedRowChanged;
        }

        /// <summary>
        /// Entfernt die GridView-Events.
        /// </summary>
        private void pUnSubscribeGridViewEvents() {
            // Only the two drawing handlers are detached here; the FocusedRowChanged handler stays
            // attached.
            _GridViewAppmtSearch.CustomDrawCell -= pCustomDrawCell;
            _GridViewAppmtSearch.CustomDrawGroupRow -= pCustomDrawGroupRow;
        }

        /// <summary>
        /// Das Modul komplett initialisieren.
        /// </summary>
        internal override void InitializeModule() {
            base.InitializeModule();
            // Registers this module for the messages listed in MsgSubscription.
            SubscribeThis();
        }

        /// <summary>
        /// Initialisiert die Bedieneroberfläche mit den im User-Setup hinterlegten Werten.
        /// </summary>
        private void pInitializeUserSettings() {
            LCUserSetting userSetting = LCSession.CurrentSession.UserSetting;
            // The stored splitter position goes through Numeric.Capture with the bounds 280 and
            // 600 before it is applied to the main splitter.
            int splitterpos = userSetting.SplitterPositionAppmtList;
            Numeric.Capture(ref splitterpos, 280, 600);
            _SplitContainerXO.SplitterPosition = splitterpos;
        }

        /// <summary>
        /// Initialisiert das Ribbon.
        /// </summary>
        private void pInitializeMenuMinister() {
            // The menu minister shares this module's FilterGenerator, so filter changes made in
            // the ribbon are the same criteria that pPerformSearch applies.
            _MenuMinister = new AppointmentListMenuMinister(MainRibbon, _FilterGenerator);
            // A valid filter from the ribbon triggers a new search over the grid.
            _MenuMinister.PerformFilter += (s, e) => pPerformSearch();
            // A filter that cannot be built shows its error text in the warning label and leaves
            // the grid filter unchanged.
            _MenuMinister.InvalidFilter += pInvalidFilter;
            // Print and copy are handed over as delegates, so the ribbon buttons work on this
            // module's grid.
            _MenuMinister.PrintList = pPrintList;
            _MenuMinister.CopyList = pCopyList;
        }

        /// <summary>
        /// Zeigt das Modul an.
        /// </summary>
        /// <param name="firstShow"></param>
        internal override void ShowModule(bool firstShow) {
            // Setup runs only on the first show; later shows only bring back the ribbon pages.
            if (firstShow) {
                try {
                    //das Suchfilter soll jetzt nicht benutz werden, wir wollen alle Termine initial anzeigen.
                    _IsInitializing = true;
                    // The user settings are applied before the menu minister exists; they only
                    // touch the splitter here.
                    pInitializeUserSettings();
                    pInitializeMenuMinister();
                    // The editor and the series viewer both get this module as their owner before
                    // any row can be selected.
                    _AppointmentEditor.InitializeEditor(this);
                    _AppointmentSerienViewer.Owner = this;
                    // Binding the shared scheduler collection runs the DataSource setter, which
                    // skips null values.
                    DataSource = SchedulerMinister.TK.SchedulerAppointments;
                    // The handlers are attached after binding, so FocusedRowChanged does not send
                    // messages while the collection is first bound.
                    pSubscribeGridViewEvents();
                    // The stored date selection is restored before pDelegateDateNavigator attaches
                    // its handler, so restoring it does not start a search.
                    pInitializeUserOptions();
                    pDelegateDateNavigator();
                }
                finally {
                    // Clearing the flag before the search matters, since pPerformSearch returns at
                    // once while it is true; because this is in finally, the search also runs if a
                    // setup step threw.
                    _IsInitializing = false;
                    //erst zum Schluss die Ergebnisse laden, weil die Anzeigenmatrix intialisiert sein muss.
                    pPerformSearch();
                }
            }
            // Runs on every show and needs _MenuMinister, which only the first show creates.
            _MenuMinister.ShowRibbonPages();
            base.ShowModule(firstShow);
        }

        /// <summary>
        /// Restores the calendar navigator's date selection from the session's user settings.
        /// </summary>
        private void pInitializeUserOptions() {
            LCUserSetting userSetting = LCSession.CurrentSession.UserSetting;
            _CalendarNavigator.SetSelection(userSetting.NavDateSelection);
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein anderes Modul die Bühne bekommt.
        /// </summary>
        public override void HideModule() {
            // Settings are saved on every hide, so the splitter position, dates and search fields
            // carry over to the next session use.
            pUpdateSettings();
            _MenuMinister.HideRibbonPages();
            base.HideModule();
        }

        /// <summary>
        /// Die Appointments zum Anzeigen.
        /// </summary>
        private XPCollection<LCAppointment> DataSource {
            get {
                // Returns null when the grid has no data source or holds a different collection
                // type.
                return _GridAppointmentSearch.DataSource as XPCollection<LCAppointment>;
            }
            set {
                // A null assignment is ignored, so the grid keeps its previous data.
                if (value == null) return;
                try {
                    // BeginUpdate and EndUpdate wrap the column fit and the rebinding so the grid
                    // repaints once, and the finally makes sure EndUpdate runs even if binding
                    // throws.
                    _GridAppointmentSearch.BeginUpdate();
                    _GridViewAppmtSearch.BestFitColumns();
                    _GridAppointmentSearch.DataSource = value;
                }
                finally {
                    _GridAppointmentSearch.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Der aktuell in der Gridview selektierte Termin.
        /// </summary>
        protected LCAppointment SelectedAppointment {
            get {
                // int.MinValue is the grid's invalid row handle, meaning no row has focus; a
                // focused row that is not an LCAppointment also yields null.
                if (_GridViewAppmtSearch.FocusedRowHandle != int.MinValue)
                    return _GridViewAppmtSearch.GetFocusedRow() as LCAppointment;
                else
                    return null;
            }
        }

        /// <summary>
        /// Der GridView-Eventhandler, um nach einer Neuselektierung einer Terminzeile eine
        /// entsprechende Modulnachricht zu senden, die besagt, welcher Termin selektiert wurde.
        /// </summary>
        private void pFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            // A focus change caused by an incoming selection message is not sent back out, which
            // would otherwise ping-pong between modules.
            if (_IsAppMsgSelectAppmtReceiving) return;
            try {
                // While this flag is set, pMsgForMe ignores MsgAppointmentSelected, including this
                // module's own broadcast if it comes back.
                _IsAppMsgSelectAppmtSending = true;
                // An invalid handle sends the deselect message; any other handle sends the focused
                // appointment.
                if (e.FocusedRowHandle != int.MinValue) {
                    pSelectedAppointmentChanged(SelectedAppointment);
                }
                else {
                    pSelectedAppointmentChanged(null);
                }
            }
            finally { _IsAppMsgSelectAppmtSending = false; }
        }

        /// <summary>
        /// Sendet die Nachricht der selektierten Zeile an alle anderen Abonnenten.
        /// </summary>
        /// <param name="appmt">der selektierte Termin ODER null wenn keine Termin selektiert wurde.
        /// </param>
        private void pSelectedAppointmentChanged(LCAppointment appmt) {
            // A message without AppointmentToSelect tells subscribers that nothing is selected.
            if (appmt == null) {
                DistributeMsg(new MsgAppointmentSelected(this));
                return;
            }
            // Asks the other subscribers for the scheduler appointment behind this LCAppointment;
            // the answer is read from ask.Appointment right after distribution, so a handler must
            // set it while DistributeMsg is running.
            MsgAppointmentGetByLCAppointment ask = new MsgAppointmentGetByLCAppointment(this, appmt);
            DistributeMsg(ask);
            // If no subscriber supplied an appointment, no selection message is sent at all.
            if (ask.Appointment != null)
                DistributeMsg(new MsgAppointmentSelected(this) { AppointmentToSelect = ask.Appointment });
        }

        /// <summary>
        /// Empfängt die Nachricht, welcher Termin selektiert werden soll und dann selektiert wird.
        /// </summary>
        /// <param name="msg"></param>
        private void pMsgForMe(MsgAppointmentSelected msg) {
            // The receiving flag makes the focus change that pSelectAppointment causes skip
            // re-broadcasting in pFocusedRowChanged.
            try {
                _IsAppMsgSelectAppmtReceiving = true;
                // Messages with no appointment are ignored, so a deselect in another module does
                // not clear the grid focus.
                if (!_IsAppMsgSelectAppmtSending && msg.AppointmentToSelect != null) pSelectAppointment(msg.AppointmentToSelect);
            }
            finally {
                _IsAppMsgSelectAppmtReceiving = false;
            }
        }

        /// <summary>
        /// Selektiert einen Termin.
        /// </summary>
        /// <param name="appmt"></param>
        private void pSelectAppointment(DevExpress.XtraScheduler.Appointment appmt) {
            // Maps the scheduler appointment back to its LCAppointment source object through the
            // shared storage, then looks it up in the grid.
            LCAppointment ap = appmt.GetSourceObject((ISchedulerStorageBase)SchedulerMinister.TK.Storage) as LCAppointment;
            SelectAppointmentRow(_GridViewAppmtSearch, ap);
        }

        /// <summary>
        /// Sucht die View-Zeile anhand eins LCAppointments und selektiert die entsprechende Zeile.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="appmt"></param>
        private static void SelectAppointmentRow(DevExpress.XtraGrid.Views.Grid.GridView view, LCAppointment appmt) {
            // Scans the current view rows in order and focuses the first one whose Oid matches; if
            // none matches, the focus stays as it was.
            for (int n = 0; n < view.RowCount; n++) {
                LCAppointment listedAppmt = view.GetRow(n) as LCAppointment;
                if (listedAppmt != null && listedAppmt.Oid == appmt.Oid) {
                    // Setting the focus fires FocusedRowChanged, which sends a selection message
                    // unless the receiving flag is set.
                    view.FocusedRowHandle = n;
                    return;
                }
            }
        }

        /// <summary>
        /// Zeichnet die Terminfarbe sowie Anwender- und Raum-Icons in die Zellen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            // Date, time and Location cells get the background colour of the row's
            // AppointmentType, read from the AppointmentType column even though that column is not
            // visible.
            if (e.Column.FieldName == "Location" || e.Column.FieldName == "Datum"
                || e.Column.FieldName == "Start" || e.Column.FieldName == "End") {
                e.Appearance.BackColor = pGetAppointmentTypeColor(_GridViewAppmtSearch.GetRowCellValue(e.RowHandle, _GridViewAppmtSearch.Columns["AppointmentType"]));
                // On a selected row the foreground is reset to the normal row colour, so the text
                // stays readable on the type colour.
                if (_GridViewAppmtSearch.IsRowSelected(e.RowHandle))
                    e.Appearance.ForeColor = _GridViewAppmtSearch.Appearance.Row.ForeColor;
            }
            else if (e.Column.FieldName == "TherapistOid") {
                int oid;
                // A cell value that does not parse leaves oid at 0, so no icon or name is drawn.
                Int32.TryParse(e.CellValue.IfNull(), out oid);
                if (oid > 0) {
                    Image img = pGetTherapistIcon(oid);
                    // Draws the icon at the left edge of the cell and the name 18 pixels to the
                    // right of it; Handled stops the grid from painting the raw Oid over it.
                    e.Cache.Paint.DrawImage(e.Graphics, img, new Point(e.Bounds.Left, e.Bounds.Y));
                    e.Cache.DrawString(pGetTherapistNameByOid(e.CellValue), e.Appearance.Font,
                        e.Cache.GetSolidBrush(e.Appearance.ForeColor), new Rectangle(e.Bounds.Left + 18, e.Bounds.Y, e.Bounds.Width - 18, e.Bounds.Height),
                        System.Drawing.StringFormat.GenericDefault);
                    e.Handled = true;
                }
                // Cleared in every case, so a cell with an Oid of 0 or less shows up empty instead
                // of a number.
                e.DisplayText = "";
            }
            else if (e.Column.FieldName == "RoomOid") {
                int roomOid;
                // Same scheme as the therapist cell, but with room icons and a text offset of 16
                // pixels.
                Int32.TryParse(e.CellValue.IfNull(), out roomOid);
                if (roomOid > 0) {
                    Image img = pGetRoomIcon(roomOid);
                    e.Cache.Paint.DrawImage(e.Graphics, img, new Point(e.Bounds.Left, e.Bounds.Y));
                    e.Cache.DrawString(pGetRoomNameByOid(e.CellValue), e.Appearance.Font,
                        e.Cache.GetSolidBrush(e.Appearance.ForeColor), new Rectangle(e.Bounds.Left + 16, e.Bounds.Y, e.Bounds.Width - 16, e.Bounds.Height),
                        System.Drawing.StringFormat.GenericDefault);
                    e.Handled = true;
                }
                // As with therapists, a missing or non-positive room Oid leaves the cell blank.
                e.DisplayText = "";
            }
        }

        /// <summary>
        /// Gruppierte Zeile anpassen mit Icons als Präfix.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e) {
            // When grouped by therapist or room, the group header shows a prefixed name instead of
            // the bare Oid; for example, a room group with value 7 reads "Raum: " followed by the
            // cached name of room 7.
            GridGroupRowInfo gr = e.Info as GridGroupRowInfo;
            if (gr.Column.FieldName == "TherapistOid") {
                int anwenderOid = gr.EditValue.SafeConvertToInt32();
                // A value that converts to 0 gives an empty group text.
                gr.GroupText = anwenderOid == 0 ? "" : "Thp: " + pGetTherapistNameByOid(anwenderOid);
            }
            else if (gr.Column.FieldName == "RoomOid") {
                int raumOid = gr.EditValue.SafeConvertToInt32();
                gr.GroupText = raumOid == 0 ? "" : "Raum: " + pGetRoomNameByOid(raumOid);
            }
        }

        /// <summary>
        /// Gibt die Hintergrundfarbe zum Termintypen zurück.
        /// </summary>
        /// <param name="myTyp"></param>
        /// <returns></returns>
        private System.Drawing.Color pGetAppointmentTypeColor(object myTyp) {
            AppointmentType param;
            // The type value is parsed from its text form; if parsing fails the cell keeps a
            // transparent background.
            if (Enum.TryParse<AppointmentType>(myTyp.IfNull(), out param))
                return CollAppointmentType.AppointmentLabelColor(param);
            else
                return Color.Transparent;
        }

        /// <summary>
        /// Die zur Darstellung in der Liste gehörigen Anwender-Icons.
        /// </summary>
        /// <param name="therapistOid"></param>
        /// <returns></returns>
        private Image pGetTherapistIcon(int therapistOid) {
            // Oids of 0 or less, and Oids with no resource found, get a transparent 10×16
            // placeholder, so the text offset stays the same either way.
            if (therapistOid > 0) {
                LCResource resource = LCDBMinister.LCResources.GetLCTherapistResource(therapistOid);
                // The image is looked up by the resource's own Oid, not by the therapist Oid that
                // was passed in.
                return resource == null ? Grafics.ColoredBitmap(10, 16, Color.Transparent) : ResourceRepository.Repository.GetImage(resource.Oid);
            }
            else return Grafics.ColoredBitmap(10, 16, Color.Transparent);
        }

        /// <summary>
        /// Gibt die zur Darstellung in der Liste gehörigen Raum-Icons zurück.
        /// </summary>
        /// <param name="roomOid"></param>
        /// <returns></returns>
        private Image pGetRoomIcon(int roomOid) {
            if (roomOid > 0) {
                LCResource resource = LCDBMinister.LCResources.GetLCRoomResource(roomOid);
                return resource == null ? Grafics.ColoredBitmap(10, 16, Color.Transparent) : ResourceRepository.Repository.GetImage(resource.Oid);
            }
            else return Grafics.ColoredBitmap(10, 16, Color.Transparent);
        }

        /// <summary>
        /// Den Anwender-Namen zurückgeben.
        /// </summary>
        /// <param name="oidValue"></param>
        /// <returns></returns>
        private string pGetTherapistNameByOid(object oidValue) {
            // Returns an empty string when the value is not an integer, is 0 or less, or the
            // lookup throws.
            string returnValue = "";
            try {
                if (oidValue.CanConvertToInteger()) {
                    // Unboxing needs a boxed int; any other boxed type throws and the catch turns
                    // it into an empty result.
                    int oid = (int)oidValue;
                    if (oid > 0) {
                        // The first request for an Oid reads the name through LCDBMinister and
                        // stores it, and later requests are served from the dictionary; if the
                        // resource lookup fails, nothing is stored and the next call tries again.
                        if (!_DicTherapists.ContainsKey(oid))
                            _DicTherapists.Add(oid, LCDBMinister.LCResources.GetLCTherapistResource(oid).Name);
                        _DicTherapists.TryGetValue(oid, out returnValue);
                    }
                }
            }
            catch { }
            return returnValue;
        }

        /// <summary>
        /// Den Raum-Namen zurückgeben.
        /// </summary>
        /// <param name="oidValue"></param>
        /// <returns></returns>
        private string pGetRoomNameByOid(object oidValue) {
            string returnValue = "";
            try {
                if (oidValue.CanConvertToInteger()) {
                    int oid = (int)oidValue;
                    if (oid > 0) {
                        if (!_DicRooms.ContainsKey(oid))
                            _DicRooms.Add(oid, LCDBMinister.LCResources.GetLCRoomResource(oid).Name);
                        _DicRooms.TryGetValue(oid, out returnValue);
                    }
                }
            }
            catch { }
            return returnValue;
        }

        /// <summary>
        /// Führt die Terminsuche aus.
        /// </summary>
        private void pPerformSearch() {
            // Returns while first-show setup is running; the finally block in ShowModule then runs
            // the real first search.
            if (_IsInitializing) return;
            // The search is a grid filter over the bound collection: the FilterGenerator's
            // criteria become the view's active filter.
            _GridViewAppmtSearch.ActiveFilterCriteria = _FilterGenerator.FilterCriteria;
            _LabelWarning.Text = "";
            // Without criteria the info panel shows the default prompt and no selection message is
            // sent.
            if (!_FilterGenerator.HasCriteria) {
                _PanelInfo.Text = _DefaultInfoText;
            }
            else {
                // Shows the text form of the FilterGenerator below the "Aktuelle Suche:" heading.
                _PanelInfo.Text = string.Format("Aktuelle Suche:{0}{1}", Environment.NewLine, _FilterGenerator);
                // RowCount is read after the filter is applied, so 0 means no appointment matched.
                if (_GridViewAppmtSearch.RowCount == 0) {
                    _LabelWarning.Text = "Keine Termine gefunden!";
                }
                // Sends the focused row after filtering, or null if no row has focus, so the other
                // modules follow the new result.
                pSelectedAppointmentChanged(SelectedAppointment);
            }
        }

        /// <summary>
        /// Reaktion auf das fehlerhafte Erzeugen eines Suchfilters.
        /// Warnschild einblenden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void pInvalidFilter(object sender, AppointmentListMenuMinister.InvalidFilterArgs args) {
            // On an invalid filter only the texts change; the last valid filter stays on the grid.
            _PanelInfo.Text = _DefaultInfoText;
            _LabelWarning.Text = args.Error;
        }

        /// <summary>
        /// Synchronisiert den DataRange in dem Kalendermodul mit dem
        /// SearchFilter in der AppointmentList.
        /// Auswahl im DateNavigator überträgt sich auf den Terminfilter.
        /// </summary>
        private void pDelegateDateNavigator() {
            // Each change of the navigator selection sends its start and end to the menu minister
            // as the date filter and runs a search.
            _CalendarNavigator.SelectionChanged += (s, e) => {
                pSearchDates(_CalendarNavigator.SelectionStart, _CalendarNavigator.SelectionEnd);
            };
        }

        /// <summary>
        /// Neu Daten laden auf Basis des bis zu diesem Zeitpunkt gültigen Filters.
        /// Die von diesem Modul selbst erzeugt wurde.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="ende"></param>
        private void pSearchDates(DateTime start, DateTime ende) {
            // The menu minister stores the range in the shared FilterGenerator before
            // pPerformSearch reads it.
            _MenuMinister.SetFilter(start, ende);
            pPerformSearch();
        }

        /// <summary>
        /// Aktualisiert die User-Settings.
        /// </summary>
        private void pUpdateSettings() {
            // Copies the splitter position, date selection and every search field of the
            // FilterGenerator into the session's settings object.
            LCUserSetting userSetting = LCSession.CurrentSession.UserSetting;
            userSetting.SplitterPositionAppmtList = _SplitContainerXO.SplitterPosition;
            userSetting.NavDateSelection = _CalendarNavigator.GetSelection();
            userSetting.SearchAnwender = _FilterGenerator.TherapistOid;
            userSetting.SearchRaum = _FilterGenerator.RoomOid;
            userSetting.SearchName = _FilterGenerator.Name;
            userSetting.SearchBetreff = _FilterGenerator.Subject;
            userSetting.SearchStartDate = _FilterGenerator.DateStart;
            userSetting.SearchEndDate = _FilterGenerator.DateEnd;
        }

        /// <summary>
        /// Druckt die Terminliste über eine Seitenvorschau.
        /// </summary>
        private void pPrintList() {
            // A separate printing system lets these preview commands be hidden for this preview
            // only.
            PrintingSystem printingSystem = new PrintingSystem();
            // Open, save, zoom, margins, document map, parameters, e-mail and scale commands are
            // hidden in the preview.
            printingSystem.SetCommandVisibility(PrintingSystemCommand.Open, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.Save, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.SaveDirect, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.Zoom, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.ShowMarginsWindow, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.DocumentMap, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.Parameters, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.ExecSendEMail, CommandVisibility.None);
            printingSystem.SetCommandVisibility(PrintingSystemCommand.ExecChangeScaleFactor, CommandVisibility.None);
            // Prints the grid control itself, so the output follows the current filter, sort and
            // visible columns.
            PrintableComponentLink pcl = new PrintableComponentLink(printingSystem) { Component = _GridAppointmentSearch, };
            // The document must be built before the preview dialog can show it.
            pcl.CreateDocument();
            pcl.ShowRibbonPreviewDialog(this.LookAndFeel);
        }

        /// <summary>
        /// Terminliste kopieren: mit TAB getrennter Text, jede Zeile entspricht einem Listeneintrag,
        /// aber es werden nur sichtbare Gridspalten genommen.
        /// </summary>
        private void pCopyList() {
            string text = "";
            using (MemoryStream stream = new MemoryStream()) {
                // Exports the grid as tab-separated text in UTF-8 into memory, then decodes the
                // bytes with the same encoding before placing the text on the clipboard.
                _GridAppointmentSearch.ExportToText(stream, new TextExportOptions("\t", Encoding.UTF8));
                text = Encoding.UTF8.GetString(stream.ToArray());
            }
            Clipboard.SetText(text);
        }

        /// <summary>
        /// Moduleigene Reaktionen auf Modulnachrichten.
        /// </summary>
        public override Abonnements MsgSubscription {
            get {
                // The base subscriptions come first, and this module's two handlers are added on
                // top of them.
                Abonnements a = base.MsgSubscription;
                // Patient-search jumps go to the pMsgForMe overload that takes a
                // MsgSearchPatientInAppointmentList.
                a.AddAbonnement(new Abonnement(typeof(MsgSearchPatientInAppointmentList), new MsgForYou<MsgSearchPatientInAppointmentList>(pMsgForMe)));
                // Selection messages go to the pMsgForMe overload that takes a
                // MsgAppointmentSelected.
                a.AddAbonnement(new Abonnement(this, typeof(MsgAppointmentSelected), new MsgForYou<MsgAppointmentSelected>(pMsgForMe)));
                return a;
            }
        }

        /// <summary>
        /// In den Patientensucheergebnissen fand der Anwender einen Patienten, in dessen Terminliste 
        /// er nun springen möchte.
        /// --> dann das Filterobjekt im SearchMenuminister festlegen.
        /// </summary>
        /// <param name="msg"></param>
        private void pMsgForMe(MsgSearchPatientInAppointmentList msg) {
            // A patient object takes priority; only without one is the free-text search name used
            // as the filter.
            if (msg.Patient != null) _MenuMinister.SetFilter(msg.Patient);
            else _MenuMinister.SetFilter(msg.SearchName);
            // Setting the focus here is not wrapped in the receiving flag, so it also sends a
            // selection message for the jumped-to appointment.
            if (msg.Appointment != null) {
                //wenn jetzt gleich ein Termin gesucht wird, wird die vorhandene Selektion
                //nachträglich überschrieben.
                SelectAppointmentRow(_GridViewAppmtSearch, msg.Appointment);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Managed components are only released on an explicit dispose, not from a finalizer.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base class release always runs, whether or not managed components were disposed.
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Designer-Unterstützung - ändern Sie hier keinen Code mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentList));
            this._GridAppointmentSearch = new DevExpress.XtraGrid.GridControl();
            this._GridViewAppmtSearch = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ColumnDatum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnBeginn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnEnde = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnBetreff = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnTherapist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnRoom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnAppointmentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnVorname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnNachname = new DevExpress.XtraGrid.Columns.GridColumn();
            this._ImageCollectionRaum = new DevExpress.Utils.ImageCollection(this.components);
            this._SplitContainerLeftSideBar = new DevExpress.XtraEditors.SplitContainerControl();
            this._CalendarNavigator = new drametro.scheduler.desktop.Calendar();
            this._AppointmentSerienViewer = new drametro.scheduler.desktop.AppointmentSeriesViewer();
            this._AppointmentEditor = new drametro.scheduler.desktop.AppointmentEditor();
            this._LabelWarning = new DevExpress.XtraEditors.LabelControl();
            this._PanelInfo = new drametro.ctrl.InfoPanel();
            this._SplitContainerXO = new DevExpress.XtraEditors.SplitContainerControl();
            this._PanelTop = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this._GridAppointmentSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridViewAppmtSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageCollectionRaum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar.Panel1)).BeginInit();
            this._SplitContainerLeftSideBar.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar.Panel2)).BeginInit();
            this._SplitContainerLeftSideBar.Panel2.SuspendLayout();
            this._SplitContainerLeftSideBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel1)).BeginInit();
            this._SplitContainerXO.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel2)).BeginInit();
            this._SplitContainerXO.Panel2.SuspendLayout();
            this._SplitContainerXO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelTop)).BeginInit();
            this._PanelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GridAppointmentSearch
            // 
            this._GridAppointmentSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridAppointmentSearch.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._GridAppointmentSearch.Location = new System.Drawing.Point(0, 54);
            this._GridAppointmentSearch.MainView = this._GridViewAppmtSearch;
            this._GridAppointmentSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._GridAppointmentSearch.Name = "_GridAppointmentSearch";
            this._GridAppointmentSearch.Size = new System.Drawing.Size(934, 816);
            this._GridAppointmentSearch.TabIndex = 4;
            this._GridAppointmentSearch.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._GridViewAppmtSearch});
            // 
            // _GridViewAppmtSearch
            // 
            this._GridViewAppmtSearch.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColumnDatum,
            this.ColumnBeginn,
            this.ColumnEnde,
            this.ColumnOrder,
            this.ColumnName,
            this.ColumnBetreff,
            this.ColumnTherapist,
            this.ColumnRoom,
            this.ColumnAppointmentType,
            this.ColumnVorname,
            this.ColumnNachname});
            this._GridViewAppmtSearch.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this._GridViewAppmtSearch.GridControl = this._GridAppointmentSearch;
            this._GridViewAppmtSearch.IndicatorWidth = 20;
            this._GridViewAppmtSearch.Name = "_GridViewAppmtSearch";
            this._GridViewAppmtSearch.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._GridViewAppmtSearch.OptionsBehavior.Editable = false;
            this._GridViewAppmtSearch.OptionsCustomization.AllowQuickHideColumns = false;
            this._GridViewAppmtSearch.OptionsDetail.EnableMasterViewMode = false;
            this._GridViewAppmtSearch.OptionsDetail.ShowDetailTabs = false;
            this._GridViewAppmtSearch.OptionsFilter.AllowFilterEditor = false;
            this._GridViewAppmtSearch.OptionsFind.AllowFindPanel = false;
            this._GridViewAppmtSearch.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._GridViewAppmtSearch.OptionsView.RowAutoHeight = true;
            this._GridViewAppmtSearch.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this._GridViewAppmtSearch.OptionsView.ShowIndicator = false;
            this._GridViewAppmtSearch.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ColumnDatum, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // ColumnDatum
            // 
            this.ColumnDatum.AppearanceCell.Options.UseTextOptions = true;
            this.ColumnDatum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ColumnDatum.Caption = "Datum";
            this.ColumnDatum.DisplayFormat.FormatString = "ddd dd.MM.yyyy";
            this.ColumnDatum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ColumnDatum.FieldName = "Start";
            this.ColumnDatum.Name = "ColumnDatum";
            this.ColumnDatum.OptionsFilter.AllowAutoFilter = false;
            this.ColumnDatum.OptionsFilter.AllowFilter = false;
            this.ColumnDatum.Visible = true;
            this.ColumnDatum.VisibleIndex = 0;
            this.ColumnDatum.Width = 112;
            // 
            // ColumnBeginn
            // 
            this.ColumnBeginn.AppearanceCell.Options.UseTextOptions = true;
            this.ColumnBeginn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnBeginn.AppearanceHeader.Options.UseTextOptions = true;
            this.ColumnBeginn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnBeginn.Caption = "von";
            this.ColumnBeginn.DisplayFormat.FormatString = "t";
            this.ColumnBeginn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ColumnBeginn.FieldName = "Start";
            this.ColumnBeginn.Name = "ColumnBeginn";
            this.ColumnBeginn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ColumnBeginn.OptionsFilter.AllowAutoFilter = false;
            this.ColumnBeginn.OptionsFilter.AllowFilter = false;
            this.ColumnBeginn.Visible = true;
            this.ColumnBeginn.VisibleIndex = 1;
            this.ColumnBeginn.Width = 112;
            // 
            // ColumnEnde
            // 
            this.ColumnEnde.AppearanceCell.Options.UseTextOptions = true;
            this.ColumnEnde.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnEnde.AppearanceHeader.Options.UseTextOptions = true;
            this.ColumnEnde.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnEnde.Caption = "bis";
            this.ColumnEnde.DisplayFormat.FormatString = "t";
            this.ColumnEnde.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ColumnEnde.FieldName = "End";
            this.ColumnEnde.Name = "ColumnEnde";
            this.ColumnEnde.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ColumnEnde.OptionsFilter.AllowAutoFilter = false;
            this.ColumnEnde.OptionsFilter.AllowFilter = false;
            this.ColumnEnde.Visible = true;
            this.ColumnEnde.VisibleIndex = 2;
            this.ColumnEnde.Width = 112;
            // 
            // ColumnOrder
            // 
            this.ColumnOrder.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.ColumnOrder.AppearanceCell.ForeColor = System.Drawing.Color.Red;
            this.ColumnOrder.AppearanceCell.Options.UseFont = true;
            this.ColumnOrder.AppearanceCell.Options.UseForeColor = true;
            this.ColumnOrder.AppearanceCell.Options.UseTextOptions = true;
            this.ColumnOrder.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnOrder.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ColumnOrder.FieldName = "Location";
            this.ColumnOrder.Name = "ColumnOrder";
            this.ColumnOrder.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ColumnOrder.OptionsColumn.AllowMove = false;
            this.ColumnOrder.OptionsColumn.AllowSize = false;
            this.ColumnOrder.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.ColumnOrder.OptionsColumn.FixedWidth = true;
            this.ColumnOrder.OptionsColumn.ShowCaption = false;
            this.ColumnOrder.OptionsFilter.AllowAutoFilter = false;
            this.ColumnOrder.OptionsFilter.AllowFilter = false;
            this.ColumnOrder.Visible = true;
            this.ColumnOrder.VisibleIndex = 3;
            this.ColumnOrder.Width = 28;
            // 
            // ColumnName
            // 
            this.ColumnName.Caption = "Name";
            this.ColumnName.FieldName = "FullName";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.OptionsFilter.AllowAutoFilter = false;
            this.ColumnName.OptionsFilter.AllowFilter = false;
            this.ColumnName.Visible = true;
            this.ColumnName.VisibleIndex = 4;
            this.ColumnName.Width = 112;
            // 
            // ColumnBetreff
            // 
            this.ColumnBetreff.Caption = "Betreff";
            this.ColumnBetreff.FieldName = "Subject";
            this.ColumnBetreff.Name = "ColumnBetreff";
            this.ColumnBetreff.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ColumnBetreff.OptionsFilter.AllowAutoFilter = false;
            this.ColumnBetreff.OptionsFilter.AllowFilter = false;
            this.ColumnBetreff.Visible = true;
            this.ColumnBetreff.VisibleIndex = 5;
            this.ColumnBetreff.Width = 112;
            // 
            // ColumnTherapist
            // 
            this.ColumnTherapist.AppearanceCell.Options.UseTextOptions = true;
            this.ColumnTherapist.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ColumnTherapist.Caption = "Thp";
            this.ColumnTherapist.FieldName = "TherapistOid";
            this.ColumnTherapist.Name = "ColumnTherapist";
            this.ColumnTherapist.OptionsFilter.AllowAutoFilter = false;
            this.ColumnTherapist.OptionsFilter.AllowFilter = false;
            this.ColumnTherapist.Visible = true;
            this.ColumnTherapist.VisibleIndex = 6;
            this.ColumnTherapist.Width = 112;
            // 
            // ColumnRoom
            // 
            this.ColumnRoom.Caption = "Raum";
            this.ColumnRoom.FieldName = "RoomOid";
            this.ColumnRoom.Name = "ColumnRoom";
            this.ColumnRoom.OptionsFilter.AllowAutoFilter = false;
            this.ColumnRoom.OptionsFilter.AllowFilter = false;
            this.ColumnRoom.Visible = true;
            this.ColumnRoom.VisibleIndex = 7;
            this.ColumnRoom.Width = 122;
            // 
            // ColumnAppointmentType
            // 
            this.ColumnAppointmentType.Caption = "Typ";
            this.ColumnAppointmentType.FieldName = "AppointmentType";
            this.ColumnAppointmentType.Name = "ColumnAppointmentType";
            // 
            // ColumnVorname
            // 
            this.ColumnVorname.Caption = "FirstName";
            this.ColumnVorname.FieldName = "FirstName";
            this.ColumnVorname.Name = "ColumnVorname";
            // 
            // ColumnNachname
            // 
            this.ColumnNachname.Caption = "LastName";
            this.ColumnNachname.FieldName = "LastName";
            this.ColumnNachname.Name = "ColumnNachname";
            // 
            // _ImageCollectionRaum
            // 
            this._ImageCollectionRaum.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("_ImageCollectionRaum.ImageStream")));
            // 
            // _SplitContainerLeftSideBar
            // 
            this._SplitContainerLeftSideBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerLeftSideBar.Horizontal = false;
            this._SplitContainerLeftSideBar.Location = new System.Drawing.Point(0, 0);
            this._SplitContainerLeftSideBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._SplitContainerLeftSideBar.Name = "_SplitContainerLeftSideBar";
            // 
            // _SplitContainerLeftSideBar.Panel1
            // 
            this._SplitContainerLeftSideBar.Panel1.Controls.Add(this._CalendarNavigator);
            this._SplitContainerLeftSideBar.Panel1.Text = "Panel1";
            // 
            // _SplitContainerLeftSideBar.Panel2
            // 
            this._SplitContainerLeftSideBar.Panel2.Controls.Add(this._AppointmentSerienViewer);
            this._SplitContainerLeftSideBar.Panel2.Controls.Add(this._AppointmentEditor);
            this._SplitContainerLeftSideBar.Panel2.Padding = new System.Windows.Forms.Padding(12);
            this._SplitContainerLeftSideBar.Panel2.Text = "Panel2";
            this._SplitContainerLeftSideBar.Size = new System.Drawing.Size(297, 870);
            this._SplitContainerLeftSideBar.SplitterPosition = 297;
            this._SplitContainerLeftSideBar.TabIndex = 1;
            this._SplitContainerLeftSideBar.Text = "splitContainerControl1";
            // 
            // _CalendarNavigator
            // 
            this._CalendarNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CalendarNavigator.Location = new System.Drawing.Point(0, 0);
            this._CalendarNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CalendarNavigator.Name = "_CalendarNavigator";
            this._CalendarNavigator.Padding = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this._CalendarNavigator.Scheduler = null;
            this._CalendarNavigator.Size = new System.Drawing.Size(297, 297);
            this._CalendarNavigator.TabIndex = 1;
            // 
            // _AppointmentSerienViewer
            // 
            this._AppointmentSerienViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AppointmentSerienViewer.Location = new System.Drawing.Point(12, 226);
            this._AppointmentSerienViewer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._AppointmentSerienViewer.Name = "_AppointmentSerienViewer";
            this._AppointmentSerienViewer.Owner = null;
            this._AppointmentSerienViewer.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
            this._AppointmentSerienViewer.Size = new System.Drawing.Size(273, 323);
            this._AppointmentSerienViewer.TabIndex = 0;
            this._AppointmentSerienViewer.Visible = false;
            // 
            // _AppointmentEditor
            // 
            this._AppointmentEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this._AppointmentEditor.Location = new System.Drawing.Point(12, 12);
            this._AppointmentEditor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._AppointmentEditor.Name = "_AppointmentEditor";
            this._AppointmentEditor.Size = new System.Drawing.Size(273, 214);
            this._AppointmentEditor.TabIndex = 1;
            this._AppointmentEditor.Visible = false;
            // 
            // _LabelWarning
            // 
            this._LabelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LabelWarning.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelWarning.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._LabelWarning.Appearance.Options.UseFont = true;
            this._LabelWarning.Appearance.Options.UseForeColor = true;
            this._LabelWarning.Appearance.Options.UseTextOptions = true;
            this._LabelWarning.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this._LabelWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this._LabelWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._LabelWarning.Location = new System.Drawing.Point(484, 32);
            this._LabelWarning.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._LabelWarning.Name = "_LabelWarning";
            this._LabelWarning.Size = new System.Drawing.Size(440, 16);
            this._LabelWarning.TabIndex = 32;
            this._LabelWarning.Text = " Warning";
            // 
            // _PanelInfo
            // 
            this._PanelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._PanelInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelInfo.Location = new System.Drawing.Point(13, 7);
            this._PanelInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PanelInfo.Name = "_PanelInfo";
            this._PanelInfo.Size = new System.Drawing.Size(605, 34);
            this._PanelInfo.TabIndex = 10;
            // 
            // _SplitContainerXO
            // 
            this._SplitContainerXO.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerXO.Location = new System.Drawing.Point(0, 0);
            this._SplitContainerXO.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._SplitContainerXO.Name = "_SplitContainerXO";
            // 
            // _SplitContainerXO.Panel1
            // 
            this._SplitContainerXO.Panel1.Controls.Add(this._SplitContainerLeftSideBar);
            this._SplitContainerXO.Panel1.Text = "Panel1";
            // 
            // _SplitContainerXO.Panel2
            // 
            this._SplitContainerXO.Panel2.Controls.Add(this._GridAppointmentSearch);
            this._SplitContainerXO.Panel2.Controls.Add(this._PanelTop);
            this._SplitContainerXO.Panel2.Text = "Panel2";
            this._SplitContainerXO.Size = new System.Drawing.Size(1243, 870);
            this._SplitContainerXO.SplitterPosition = 297;
            this._SplitContainerXO.TabIndex = 7;
            this._SplitContainerXO.Text = "splitContainerControl1";
            // 
            // _PanelTop
            // 
            this._PanelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelTop.Controls.Add(this._PanelInfo);
            this._PanelTop.Controls.Add(this._LabelWarning);
            this._PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelTop.Location = new System.Drawing.Point(0, 0);
            this._PanelTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PanelTop.Name = "_PanelTop";
            this._PanelTop.Size = new System.Drawing.Size(934, 54);
            this._PanelTop.TabIndex = 7;
            // 
            // AppointmentList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainerXO);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "AppointmentList";
            this.Size = new System.Drawing.Size(1243, 870);
            ((System.ComponentModel.ISupportInitialize)(this._GridAppointmentSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridViewAppmtSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageCollectionRaum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar.Panel1)).EndInit();
            this._SplitContainerLeftSideBar.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar.Panel2)).EndInit();
            this._SplitContainerLeftSideBar.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerLeftSideBar)).EndInit();
            this._SplitContainerLeftSideBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel1)).EndInit();
            this._SplitContainerXO.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel2)).EndInit();
            this._SplitContainerXO.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO)).EndInit();
            this._SplitContainerXO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelTop)).EndInit();
            this._PanelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
