/*
 * Builds one ribbon page for searching appointments and keeps a FilterGenerator in step with its
 * editors. The page has quick date-range buttons, date, name and subject fields, therapist and
 * room combos, search and clear buttons, and print and copy buttons. Most changes are written
 * twice in one chained assignment: to the bar item's EditValue for display and to the matching
 * generator property for the search. Running a search only raises PerformFilter, so subscribers do
 * the actual querying from the generator. The constructor's call order matters, and Dispose must
 * run to detach the handlers placed on the resource lists.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using drametro.ctrl;
using drametro.repository;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Implements IDisposable because the constructor attaches handlers to the LCDBMinister
    /// resource lists. Those handlers stay attached until Dispose removes them.
    /// </summary>
    internal sealed class AppointmentListMenuMinister : IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null. After Dispose, ShowRibbonPages and
        /// HideRibbonPages would throw NullReferenceException.
        /// </summary>
        private MainRibbon _Ribbon;
        private readonly FilterGenerator _FilterGenerator;
        private readonly ImageCollection _ImageCollectionRaum = new ImageCollection();
        /// <summary>
        /// The anonymous handlers are kept in fields because an anonymous delegate can only be
        /// removed from an event through the same instance that was added.
        /// </summary>
        private System.ComponentModel.ListChangedEventHandler _TherapistListChanged;
        private System.ComponentModel.ListChangedEventHandler _RoomListChanged;

        /// <summary>
        /// Each date filter has two parts: the repository item sets editor behaviour and raises the
        /// editor events, and the BarEditItem holds the value that the code reads and writes.
        /// </summary>
        private RepositoryItemDateEdit _DateStart;
        private BarEditItem _BarEditItemDateStart;
        private RepositoryItemDateEdit _DateEnd;
        private BarEditItem _BarEditItemDateEnd;

        /// <summary>
        /// Name and subject use button editors so each can have its own delete button that clears
        /// the value.
        /// </summary>
        private RepositoryItemButtonEdit _TextName;
        private BarEditItem _BarEditItemTextName;
        private RepositoryItemButtonEdit _TextSubject;
        private BarEditItem _BarEditItemTextBetreff;

        /// <summary>
        /// Both combos start with a ComboDefaultValue entry whose value is a plain string and not
        /// an LCResource, so selecting it turns into oid -1 wherever the selection is read.
        /// </summary>
        private RepositoryItemImageComboBox _ComboTherapist;
        private BarEditItem _BarEditItemComboAnwender;
        private RepositoryItemImageComboBox _ComboRoom;
        private BarEditItem _BarEditItemComboRaum;

        /// <summary>
        /// The search button's Enabled flag also throttles searches: pPerformFilter turns it off,
        /// and an Enter key press is ignored while it is off.
        /// </summary>
        private BarButtonItem _BarButtonSearch;
        private BarButtonItem _BarButtonClear;

        /// <summary>
        /// Zur Ausgabe des Druckformulars
        /// </summary>
        internal Action PrintList;
        /// <summary>
        /// Zur Ausgabe des Kopieren in
        /// </summary>
        internal Action CopyList;

        /// <summary>
        /// Placeholder for "no restriction". Because it is not an LCResource,
        /// pGetSelectedAnwenderOid and pGetSelectedRaumOid return -1 when it is selected, and any
        /// oid below 1 passed to the combo setters selects it again.
        /// </summary>
        public const string ComboDefaultValue = "- Alle -";

        /// <summary>
        /// The order is required. The editors must exist before they are filled, restored or wired.
        /// Saved values are restored before pDelegateSearchEditors attaches the change handlers, so
        /// restoring them does not pass through those handlers. The last step runs one filter with
        /// the restored criteria.
        /// </summary>
        public AppointmentListMenuMinister(MainRibbon ribbon, FilterGenerator generator)
        {
            this._Ribbon = ribbon;
            this._FilterGenerator = generator;
            pCreateRibbonPageGroups();
            pInitializeResourceEditor();
            pInitializeUserOptions();
            pDelegateSearchEditors();
            pPerformFilter();
        }

        public void Dispose()
        {
            // The handlers attached to the LCDBMinister resource lists are removed and the
            // ribbon reference is released.
            if (_TherapistListChanged != null) LCDBMinister.LCResources.LCTherapistResources.ListChanged -= _TherapistListChanged;
            // Each handler is removed only if it was attached, so Dispose is harmless if
            // construction stopped early.
            if (_RoomListChanged != null) LCDBMinister.LCResources.LCRoomResources.ListChanged -= _RoomListChanged;
            _TherapistListChanged = null;
            _RoomListChanged = null;
            // The ribbon reference is released last. Calling ShowRibbonPages or HideRibbonPages
            // after this point fails.
            this._Ribbon = null;
        }

        /// <summary>
        /// This instance is passed as the owner key that AddRibbonPage stored, so only the pages
        /// created here are shown.
        /// </summary>
        internal void ShowRibbonPages()
        {
            _Ribbon.ShowMyRibbonPages(this);
        }

        internal void HideRibbonPages()
        {
            _Ribbon.HideMyRibbonPages(this);
        }

        /// <summary>
        /// BeginInit and EndInit wrap all additions so the ribbon lays out once. The finally block
        /// makes sure the ribbon leaves init mode even if adding an item throws.
        /// </summary>
        private void pCreateRibbonPageGroups()
        {
            ((System.ComponentModel.ISupportInitialize)_Ribbon).BeginInit();
            try
            {
                // The page is registered with this instance as owner, which is what
                // ShowMyRibbonPages and HideMyRibbonPages later use to find it.
                var ribbonPage1 = _Ribbon.AddRibbonPage(Properties.Resources.AppointmentList, this);
                // Now add and fill our own pages
                var ribbonPageGroup1 = _Ribbon.AddRibbonPageGroup(ribbonPage1, "Anzeige aktueller Termine");
                {
                    // Heute
                    var barButtonItemNext = new BarButtonItem { Caption = "Heute", RibbonStyle = RibbonItemStyles.Large, Hint = "Zeigt alle Termine von heute" };
                    // All five quick-range buttons use the same "scheduler_today" image. Each one
                    // sets both dates and runs the filter immediately.
                    barButtonItemNext.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_today"];
                    barButtonItemNext.ItemClick += new ItemClickEventHandler(this.pBtnHeuteClick);
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup1, barButtonItemNext);
                    // This week
                    barButtonItemNext = new BarButtonItem { Caption = "Diese\nWoche", RibbonStyle = RibbonItemStyles.Large, Hint = "Zeigt alle Termine der aktuellen Woche an" };
                    barButtonItemNext.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_today"];
                    barButtonItemNext.ItemClick += new ItemClickEventHandler(this.pBtnThisWeekClick);
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup1, barButtonItemNext);
                    // Next week
                    barButtonItemNext = new BarButtonItem { Caption = "Nächste\nWoche", RibbonStyle = RibbonItemStyles.Large, Hint = "Zeigt alle Termine der kommenden Woche an" };
                    barButtonItemNext.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_today"];
                    barButtonItemNext.ItemClick += new ItemClickEventHandler(this.pBtnNextWeekClick);
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup1, barButtonItemNext);
                    // Last time
                    barButtonItemNext = new BarButtonItem { Caption = "Letzten\n14 Tage", RibbonStyle = RibbonItemStyles.Large, Hint = "Zeigt alle Termine der letzten 2 Wochen" };
                    barButtonItemNext.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_today"];
                    barButtonItemNext.ItemClick += new ItemClickEventHandler(this.pBtnLastTimeClick);
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup1, barButtonItemNext);
                    // Display Appointments in Scheduler visible interval
                    barButtonItemNext = new BarButtonItem { Caption = "Kalender\nAuswahl", RibbonStyle = RibbonItemStyles.Large, Hint = "Zeigt die aktuelle Zeitauswahl des Kalenders" };
                    barButtonItemNext.ImageOptions.SvgImage = Repository.Shared.Svg["scheduler_today"];
                    barButtonItemNext.ItemClick += new ItemClickEventHandler(this.pBtnSchedulersVisibleIntervalClick);
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup1, barButtonItemNext);
                }
                // The date editors do not search by themselves; the change handlers only copy
                // values into the generator.
                var ribbonPageGroup2 = _Ribbon.AddRibbonPageGroup(ribbonPage1, "Terminsuche nach Datum");
                {
                    //From
                    _DateStart = new RepositoryItemDateEdit { AllowMouseWheel = false, ShowWeekNumbers = true, WeekNumberRule = DevExpress.XtraEditors.Controls.WeekNumberRule.FirstFourDayWeek, ValidateOnEnterKey = true };
                    // The buttons are added in the order next day, previous day, delete.
                    // pDateButtonClick chooses the action by button Kind, not by position, so the
                    // order matters only for display.
                    _DateStart.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Right, "Nächster Tag"), new EditorButton(ButtonPredefines.Left, "Voriger Tag"), new EditorButton(ButtonPredefines.Delete, "Entfernt das Von-Datum aus der Suche") });
                    _DateStart.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Plus) });
                    // The date shows as an abbreviated weekday followed by day.month.four-digit
                    // year.
                    _DateStart.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
                    _DateStart.DisplayFormat.FormatType = FormatType.DateTime;
                    // With AutoHideEdit false, the editor stays visible in the ribbon, so the
                    // current date criterion is always shown.
                    _BarEditItemDateStart = new BarEditItem { AutoHideEdit = false, Caption = "Datum von: ", Edit = _DateStart, EditWidth = 190, EditHeight = 22, Name = "DateVon", Hint = "Termine ab diesem Datum finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup2, this._BarEditItemDateStart);
                    //To
                    _DateEnd = new RepositoryItemDateEdit { AllowMouseWheel = false, ShowWeekNumbers = true, WeekNumberRule = DevExpress.XtraEditors.Controls.WeekNumberRule.FirstFourDayWeek, ValidateOnEnterKey = true };
                    _DateEnd.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Right, "Nächster Tag"), new EditorButton(ButtonPredefines.Left, "Voriger Tag"), new EditorButton(ButtonPredefines.Delete, "Entfernt das Bis-Datum aus der Suche") });
                    _DateEnd.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Plus) });
                    _DateEnd.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
                    _DateEnd.DisplayFormat.FormatType = FormatType.DateTime;
                    _BarEditItemDateEnd = new BarEditItem { AutoHideEdit = false, Caption = " Datum bis: ", Edit = _DateEnd, EditWidth = 190, EditHeight = 22, Name = "DateBis", Hint = "Termine bis zu diesem Datum finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup2, this._BarEditItemDateEnd);
                }
                var ribbonPageGroup3 = _Ribbon.AddRibbonPageGroup(ribbonPage1, "Terminsuche nach Namen");
                {
                    //Name
                    _TextName = new RepositoryItemButtonEdit();
                    // A new RepositoryItemButtonEdit comes with one default button. Turning button
                    // 0 into a Delete button is what makes pTextButtonClick clear the field.
                    _TextName.Buttons[0].Kind = ButtonPredefines.Delete;
                    _TextName.Buttons[0].ToolTip = "Entfernt den Namen aus der Suche";
                    _BarEditItemTextName = new BarEditItem { Caption = " Name: ", Edit = _TextName, EditWidth = 220, EditHeight = 22, Name = "Name", Hint = "Termine mit diesem Namen finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup3, _BarEditItemTextName);
                    //Betreff
                    _TextSubject = new RepositoryItemButtonEdit();
                    // Same setup as the name field, so pTextButtonClick handles both.
                    _TextSubject.Buttons[0].Kind = ButtonPredefines.Delete;
                    _TextSubject.Buttons[0].ToolTip = "Entfernt den Betreff aus der Suche";
                    _BarEditItemTextBetreff = new BarEditItem { Caption = "Betreff: ", Edit = this._TextSubject, EditWidth = 220, EditHeight = 22, Name = "Betreff", Hint = "Termine mit diesem Betreff finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup3, this._BarEditItemTextBetreff);
                }
                var ribbonPageGroup4 = this._Ribbon.AddRibbonPageGroup(ribbonPage1, "Terminsuche nach Therapeut und Raum");
                {
                    //Anwender
                    _ComboTherapist = new RepositoryItemImageComboBox { AllowFocused = false, AllowMouseWheel = false };
                    _BarEditItemComboAnwender = new BarEditItem { Caption = "Therapeut: ", Edit = this._ComboTherapist, EditWidth = 120, EditHeight = 22, Name = "Therapeut", Hint = "Termine bei dieser Therapeutin finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup4, this._BarEditItemComboAnwender);
                    //Raum
                    _ComboRoom = new RepositoryItemImageComboBox { AllowFocused = false, AllowMouseWheel = false, GlyphAlignment = HorzAlignment.Near };
                    _BarEditItemComboRaum = new BarEditItem { Caption = "      Raum: ", Edit = _ComboRoom, EditWidth = 120, EditHeight = 22, Name = "Raum", Hint = "Termine in diesem Raum finden" };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup4, this._BarEditItemComboRaum);
                }
                var ribbonPageGroup5 = this._Ribbon.AddRibbonPageGroup(ribbonPage1, "Terminsuche ausführen");
                {
                    //Suchen
                    _BarButtonSearch = new BarButtonItem { Caption = "Suchen", Name = "Suchen", Hint = "Führt die Suche mit den angegebenen Kriterien durch\n[Enter]-Taste", RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText };
                    _BarButtonSearch.ImageOptions.SvgImage = Repository.Shared.Svg["action_find"];
                    // Search and clear are wired with anonymous delegates that are never detached;
                    // they live as long as the buttons do.
                    _BarButtonSearch.ItemClick += delegate { pPerformFilter(); };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup5, this._BarButtonSearch);
                    //Entfernen
                    _BarButtonClear = new BarButtonItem { Caption = "Entfernen", Name = "Entf", Hint = "Entfernt alle Kriterien und setzt die Suche zurück", RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText };
                    _BarButtonClear.ImageOptions.SvgImage = Repository.Shared.Svg["action_clear"];
                    _BarButtonClear.ItemClick += delegate { pClearFilter(); };
                    _Ribbon.AddBarItemToRibbonPageGroup(ribbonPageGroup5, this._BarButtonClear);
                }
                var rpgPrintExport = _Ribbon.AddRibbonPageGroup(ribbonPage1, "Drucken und Exportieren");
                {
                    //Drucken
                    var barButtonPrint = new BarButtonItem { Caption = "Drucken", Name = "Print", Hint = "Druckt die angezeigte Liste auf einem Drucker deiner Wahl", RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText };
                    barButtonPrint.ImageOptions.SvgImage = Repository.Shared.Svg["device_printer"];
                    // PrintList is called without a null check, so the owner must assign it before
                    // the button can be clicked.
                    barButtonPrint.ItemClick += (object s, ItemClickEventArgs e) => this.PrintList();
                    _Ribbon.AddBarItemToRibbonPageGroup(rpgPrintExport, barButtonPrint);
                    //Kopieren
                    var barButtonCopy = new BarButtonItem { Caption = "Kopieren", Name = "Copy", Hint = "Kopiert die angezeigte Liste in die Zwischenablage", RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText };
                    barButtonCopy.ImageOptions.SvgImage = Repository.Shared.Svg["action_copy"];
                    // The same rule applies to CopyList: it must be set by the owner before use.
                    barButtonCopy.ItemClick += (object s, ItemClickEventArgs e) => this.CopyList();
                    _Ribbon.AddBarItemToRibbonPageGroup(rpgPrintExport, barButtonCopy);
                }
            }
            finally
            {
                ((System.ComponentModel.ISupportInitialize)_Ribbon).EndInit();
            }
        }

        /// <summary>
        /// Die Ressourcen-Editoren für Termin-Therapeutin-Zuordnung/Terminsuche werden erstellt
        /// und mit den vorhandenen Ressourcen des Programms aufgefüllt
        /// und die Ereignisse für die Ressourcen-Listenveränderung werden delegiert
        /// </summary>
        private void pInitializeResourceEditor()
        {
            // The combo is filled once before subscribing, and after that it is refilled on every
            // change to the therapist list.
            pFillUpComboTherapist();
            // The chained assignment stores the delegate in _TherapistListChanged and subscribes
            // it in one step, so Dispose can later remove this exact instance.
            LCDBMinister.LCResources.LCTherapistResources.ListChanged += _TherapistListChanged = delegate
            {
                try
                {
                    // The current selection is read as an oid before refilling, because
                    // Items.Clear drops the old entries. The oid is then matched against the new
                    // entries. If the therapist is no longer in the list, pSetTherapistCombo finds
                    // no match and leaves EditValue unchanged.
                    int oidAnwender = pGetSelectedAnwenderOid();
                    pFillUpComboTherapist();
                    pSetTherapistCombo(oidAnwender);
                }
                finally
                {
                    // The filter runs in finally, so results are refreshed after every list change
                    // even if refilling or reselecting throws.
                    pPerformFilter();
                }
            };
            pFillUpComboRoom();
            LCDBMinister.LCResources.LCRoomResources.ListChanged += _RoomListChanged = delegate
            {
                try
                {
                    _ImageCollectionRaum.Clear();
                    // As with the therapist combo, the room oid is captured before
                    // pFillUpComboRoom clears the items, then reselected by oid.
                    int oidRaum = pGetSelectedRaumOid();
                    pFillUpComboRoom();
                    pSetRoomCombo(oidRaum);
                }
                finally
                {
                    pPerformFilter();
                }
            };
        }

        /// <summary>
        /// Sammelt alle Therapeuten (in Form von LCResource-Objekten) ein
        /// um die Combobox auszufüllen.
        /// </summary>
        private void pFillUpComboTherapist()
        {
            // The placeholder is added before the loader is called, so it is the entry that the
            // oid-less setters select.
            _ComboTherapist.Items.Clear();
            _ComboTherapist.Items.Add(new ImageComboBoxItem(ComboDefaultValue));
            ResourceComboBoxInitializer.LoadTherapistResources(this._ComboTherapist, null, PermissionType.ViewObject);
        }

        /// <summary>
        /// Sammelt alle Räume und Ärzte (in Form von LCResource-Objekten) ein
        /// um die Combobox auszufüllen.
        /// </summary>
        private void pFillUpComboRoom()
        {
            // Same pattern as the therapist combo: clear, add the placeholder, then call the room
            // loader.
            _ComboRoom.Items.Clear();
            _ComboRoom.Items.Add(new ImageComboBoxItem(ComboDefaultValue));
            ResourceComboBoxInitializer.LoadRoomResources(_ComboRoom, null);
        }

        /// <summary>
        /// Ermittelt die aktuelle LCResource der Anwender-Resource ComboBox,
        /// die auf den Terminsuche-Filter angewendet werden soll, und gibt den
        /// Wert des Primärschlüssels zurück
        /// </summary>
        /// <returns></returns>
        private int pGetSelectedAnwenderOid()
        {
            // Returns -1 when EditValue is null or the placeholder string, because the cast yields
            // null for anything that is not an LCResource.
            LCResource res = _BarEditItemComboAnwender.EditValue as LCResource;
            return res == null ? -1 : res.FK_LCResourceObj;
        }

        /// <summary>
        /// Ermittelt die aktuelle LCResource der Raum-Resource ComboBox,
        /// die auf den Terminsuche-Filter angewendet werden soll, und gibt den
        /// Wert des Primärschlüssels zurück
        /// </summary>
        /// <returns></returns>
        private int pGetSelectedRaumOid()
        {
            // Same mapping as for the therapist: an LCResource gives its FK_LCResourceObj, and
            // anything else gives -1.
            LCResource res = _BarEditItemComboRaum.EditValue as LCResource;
            return res == null ? -1 : res.FK_LCResourceObj;
        }

        /// <summary>
        /// Sucht die angegebene Ressource des PK in der Resource-Combobox und setzt
        /// diese als ausgewählt
        /// </summary>
        /// <param name="oid"></param>
        private void pSetTherapistCombo(int oid)
        {
            // Any oid below 1, such as -1 for "none selected" or 0 from a setting, selects the
            // placeholder entry.
            if (oid < 1) _BarEditItemComboAnwender.EditValue = ComboDefaultValue;
            else
            {
                // Linear search by FK_LCResourceObj. The placeholder entry fails the LCResource
                // cast and is skipped. If nothing matches, EditValue keeps its previous value
                // instead of falling back to the placeholder.
                for (int i = 0; i < _ComboTherapist.Items.Count; i++)
                {
                    LCResource res = ((ComboBoxItem)_ComboTherapist.Items[i]).Value as LCResource;
                    if (res != null && res.FK_LCResourceObj == oid)
                    {
                        _BarEditItemComboAnwender.EditValue = res;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sucht die angegebene Ressource des PK in der Resource-Combobox und setzt
        /// diese als ausgewählt
        /// </summary>
        /// <param name="oid"></param>
        private void pSetRoomCombo(int oid)
        {
            // Mirrors pSetTherapistCombo: an oid below 1 selects the placeholder, and an unknown
            // oid leaves the selection as it is.
            if (oid < 1) _BarEditItemComboRaum.EditValue = ComboDefaultValue;
            else
            {
                for (int i = 0; i < _ComboRoom.Items.Count; i++)
                {
                    LCResource res = ((ComboBoxItem)_ComboRoom.Items[i]).Value as LCResource;
                    if (res != null && res.FK_LCResourceObj == oid)
                    {
                        _BarEditItemComboRaum.EditValue = res;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Alle Suchen Editoren für die Termin-Suche (Namen, Betreff) werden delegiert
        /// </summary>
        private void pDelegateSearchEditors()
        {
            // Both date editors share one button handler, which decides what to do from the
            // pressed button's Kind.
            _DateStart.ButtonClick += pDateButtonClick;
            _DateEnd.ButtonClick += pDateButtonClick;
            _DateStart.EditValueChanged += delegate (object sender, EventArgs e)
            {
                DateEdit de = (DateEdit)sender;
                // A cleared editor gives null here, which removes the start date from the filter.
                // The check only raises InvalidFilter; it neither reverts the value nor blocks a
                // later search.
                _FilterGenerator.DateStart = de.EditValue as DateTime?;
                if (_FilterGenerator.DateEnd.HasValue && _FilterGenerator.DateEnd.Value < de.DateTime)
                    InvalidFilter?.Invoke(this, new InvalidFilterArgs("Das Bis-Datum liegt vor dem Beginn"));
            };
            _DateEnd.EditValueChanged += delegate (object sender, EventArgs e)
            {
                DateEdit de = (DateEdit)sender;
                _FilterGenerator.DateEnd = de.EditValue as DateTime?;
                // A cleared DateEdit reports DateTime.MinValue, so the first test avoids reporting
                // a cleared end date as invalid. If DateStart is null, the lifted comparison is
                // false and nothing is raised.
                if (de.DateTime != DateTime.MinValue && de.DateTime < _FilterGenerator.DateStart)
                    InvalidFilter?.Invoke(this, new InvalidFilterArgs("Das Bis-Datum liegt vor dem Beginn"));
            };
            _TextName.EditValueChanged += delegate (object sender, EventArgs e)
            {
                TextEdit te = (TextEdit)sender;
                // Typing only updates the generator. The search runs on Enter, on the Search
                // button, or when the delete button clears the field.
                _FilterGenerator.Name = te.Text;
            };
            _TextSubject.EditValueChanged += delegate (object sender, EventArgs e)
            {
                TextEdit te = (TextEdit)sender;
                _FilterGenerator.Subject = te.Text;
            };
            // Unlike text and date changes, a combo change runs the search right away, but only
            // when the generator reports HasCriteria.
            _ComboTherapist.EditValueChanged += delegate (object sender, EventArgs e)
            {
                ImageComboBoxEdit cb = (ImageComboBoxEdit)sender;
                if (cb.SelectedItem == null) _FilterGenerator.TherapistOid = -1;
                else
                {
                    // The selected item is cast to ComboBoxItem to read Value. The placeholder's
                    // Value is a string, so it maps to oid -1.
                    LCResource res = ((ComboBoxItem)(ImageComboBoxItem)cb.SelectedItem).Value as LCResource;
                    _FilterGenerator.TherapistOid = (res == null) ? -1 : res.FK_LCResourceObj;
                }
                if (_FilterGenerator.HasCriteria) pPerformFilter();
            };
            _ComboRoom.EditValueChanged += delegate (object sender, EventArgs e)
            {
                ImageComboBoxEdit cb = (ImageComboBoxEdit)sender;
                if (cb.SelectedItem == null) _FilterGenerator.RoomOid = -1;
                else
                {
                    LCResource res = ((ComboBoxItem)(ImageComboBoxItem)cb.SelectedItem).Value as LCResource;
                    _FilterGenerator.RoomOid = (res == null) ? -1 : res.FK_LCResourceObj;
                }
                if (_FilterGenerator.HasCriteria) pPerformFilter();
            };
            // All six search editors share one KeyDown handler, so Enter starts a search from any
            // of them.
            _DateStart.KeyDown += pSearchEditorKeyDown;
            _DateEnd.KeyDown += pSearchEditorKeyDown;
            _TextName.KeyDown += pSearchEditorKeyDown;
            _TextSubject.KeyDown += pSearchEditorKeyDown;
            _ComboTherapist.KeyDown += pSearchEditorKeyDown;
            _ComboRoom.KeyDown += pSearchEditorKeyDown;
            // Only the delete button of the text editors is handled; the text editors have no
            // other buttons.
            _TextName.ButtonClick += pTextButtonClick;
            _TextSubject.ButtonClick += pTextButtonClick;
        }

        /// <summary>
        /// Delete clears the date and searches, but only if a value was present, so pressing it on
        /// an empty field does nothing. Right and Left start at today when the field is empty;
        /// otherwise they move one day. Stepping changes EditValue, which updates the generator
        /// through EditValueChanged but does not search.
        /// </summary>
        private void pDateButtonClick(object sender, ButtonPressedEventArgs e)
        {
            DateEdit te = (DateEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                if ((te).EditValue != null)
                {
                    te.EditValue = null;
                    pPerformFilter();
                }
            }
            else if (e.Button.Kind == ButtonPredefines.Right)
            {
                if (te.EditValue == null) te.DateTime = DateTime.Today;
                else te.DateTime = te.DateTime.AddDays(1);
            }
            else if (e.Button.Kind == ButtonPredefines.Left)
            {
                if (te.EditValue == null) te.DateTime = DateTime.Today;
                else te.DateTime = te.DateTime.AddDays(-1);
            }
        }

        private void pTextButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Same rule as the date delete button: the field is cleared and a search runs only if
            // it held a value.
            ButtonEdit te = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                if ((te).EditValue != null)
                {
                    te.EditValue = null;
                    pPerformFilter();
                }
            }
        }

        /// <summary>
        /// Prüft auf Abschicken der Suche mittels [Enter]-Taste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pSearchEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // BeginInvoke queues the search on the ribbon's UI thread so it runs after the key
                // event has been handled. While the button is still disabled from the previous
                // run, the Enter press is dropped.
                if (_BarButtonSearch.Enabled) _Ribbon.BeginInvoke(new MethodInvoker(pPerformFilter));
            }

        }

        /// <summary>
        /// Prüft ob das aktuelle LCPatient-Objekt in irgend einem Feld eingetragen ist
        /// der Suchmaske und übernimmt es dann in die Filter Criteria; danach wird die
        /// Filterung durchgeführt
        /// </summary>
        /// <param name="patient"></param>
        public void SetFilter(LCPatient patient)
        {
            // The patient's ToString value is used as the name criterion. A null patient throws
            // here.
            SetFilter(patient.ToString());
        }

        /// <summary>
        /// Prüft ob das aktuelle LCPatient-Objekt in irgend einem Feld eingetragen ist
        /// der Suchmaske und übernimmt es dann in die Filter Criteria; danach wird die
        /// Filterung durchgeführt
        /// </summary>
        /// <param name="patientName"></param>
        public void SetFilter(string patientName)
        {
            // All other criteria are reset so the search targets only this name. For example, a
            // saved room filter is dropped and RoomOid becomes -1.
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = null;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = null;
            _BarEditItemTextName.EditValue = _FilterGenerator.Name = patientName;
            _BarEditItemTextBetreff.EditValue = _FilterGenerator.Subject = null;
            // The combos are reset by value, and the generator oids are set to -1 separately, in
            // case setting EditValue here does not go through the combo change handlers.
            _BarEditItemComboAnwender.EditValue = ComboDefaultValue;
            _FilterGenerator.TherapistOid = -1;
            _BarEditItemComboRaum.EditValue = ComboDefaultValue;
            _FilterGenerator.RoomOid = -1;
            pPerformFilter();
        }

        public void SetFilter(DateTime start, DateTime ende)
        {
            // Only the date parts are kept, so an end value of 18:30 becomes midnight of that day.
            // Name, subject, therapist and room are left unchanged.
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = new DateTime?(start.Date);
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = new DateTime?(ende.Date);
            pPerformFilter();
        }

        /// <summary>
        /// Die Suchkriterien für die Suchen-Panel-Control werden bei Aktivierung mit den letzten Suchbegriffen belegt
        /// die aus dem LCUserSetting des aktuellen Users gelesen werden.
        /// Ist aktuell kein Filter gesetzt dann wird VisibleInterval des Schedulers übernommen
        /// </summary>
        private void pInitializeUserOptions()
        {
            // Restores the last search stored in the current user's settings, so the page opens
            // with the previous criteria.
            var oSettings = LCSession.CurrentSession.UserSetting;
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = oSettings.SearchStartDate;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = oSettings.SearchEndDate;
            _BarEditItemTextName.EditValue = _FilterGenerator.Name = oSettings.SearchName;
            _BarEditItemTextBetreff.EditValue = _FilterGenerator.Subject = oSettings.SearchBetreff;
            // The combo is set before the generator. The generator receives the stored oid as is,
            // even when pSetTherapistCombo found no matching entry.
            pSetTherapistCombo(oSettings.SearchAnwender);
            _FilterGenerator.TherapistOid = oSettings.SearchAnwender;
            pSetRoomCombo(oSettings.SearchRaum);
            _FilterGenerator.RoomOid = oSettings.SearchRaum;
            // If no criteria were restored, the dates fall back to the calendar's visible
            // interval, so the first search is never unbounded.
            if (!_FilterGenerator.HasCriteria)
            {
                var visInterval = pGetSchedulerVisibleInterval();
                _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = visInterval.Start;
                _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = visInterval.End;
            }
        }

        private DevExpress.XtraScheduler.TimeInterval pGetSchedulerVisibleInterval()
        {
            // The message is sent through MsgDirector, and whichever handler answers fills in
            // VisibleInterval. If nobody answers, it stays null.
            var oMsg = new MsgMainSchedulerVisibleInterval();
            MsgDirector.Msg.Distribute(oMsg);
            // Without the calendar module nobody answers: then today, the day the calendar starts with.
            return oMsg.VisibleInterval ?? new DevExpress.XtraScheduler.TimeInterval(DateTime.Today, DateTime.Today.AddDays(1));
        }

        /// <summary>
        /// Resets every field and generator property to "no restriction", then searches, so the
        /// list shows results without any filter.
        /// </summary>
        private void pClearFilter()
        {
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = null;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = null;
            _BarEditItemTextName.EditValue = _FilterGenerator.Name = null;
            _BarEditItemTextBetreff.EditValue = _FilterGenerator.Subject = null;
            _BarEditItemComboAnwender.EditValue = ComboDefaultValue;
            _FilterGenerator.TherapistOid = -1;
            _BarEditItemComboRaum.EditValue = ComboDefaultValue;
            _FilterGenerator.RoomOid = -1;
            pPerformFilter();
        }

        private void pPerformFilter()
        {
            try
            {
                // The button is disabled before the event is raised, and re-enabling is scheduled
                // in finally through OneTickTimer with 750. This happens even if a subscriber
                // throws, so the button cannot stay disabled.
                _BarButtonSearch.Enabled = false;
                pRaisePerformFilter();
            }
            finally
            {
                new OneTickTimer(750, () => { _BarButtonSearch.Enabled = true; });
            }
        }

        private void pRaisePerformFilter()
        {
            // Subscribers are expected to read the criteria from the shared FilterGenerator; the
            // event itself carries no data.
            PerformFilter?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler PerformFilter;
        /// <summary>
        /// A plain carrier for the error text. It does not derive from EventArgs, which is why
        /// InvalidFilterEventHandler is declared separately.
        /// </summary>
        internal class InvalidFilterArgs
        {
            public readonly string Error;
            public InvalidFilterArgs(string error)
            {
                this.Error = error;
            }
        }
        internal delegate void InvalidFilterEventHandler(object sender, InvalidFilterArgs args);
        /// <summary>
        /// Raised only by the two date change handlers, when the end date is earlier than the start
        /// date.
        /// </summary>
        internal event InvalidFilterEventHandler InvalidFilter;

        /// <summary>
        /// Zeigt die heutigen Termine an
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBtnHeuteClick(object sender, ItemClickEventArgs e)
        {
            // Start and end are both today. Whether that covers the whole day depends on how the
            // generator treats DateEnd.
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = DateTime.Today;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = DateTime.Today;
            pPerformFilter();
        }

        /// <summary>
        /// Zeigt die aktuelle Kalenderwoche in Terminen an
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pBtnThisWeekClick(object sender, ItemClickEventArgs e)
        {
            // Uses the EU calendar week that contains today, as DateTimeHelper.CalendarWeekEU
            // returns it.
            var cw = DateTimeHelper.CalendarWeekEU(DateTime.Today);
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = cw.StartDate;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = cw.EndDate;
            pPerformFilter();
        }

        private void pBtnNextWeekClick(object sender, ItemClickEventArgs e)
        {
            // Takes the week after the current EU calendar week through the NextWeek property.
            var cw = DateTimeHelper.CalendarWeekEU(DateTime.Today).NextWeek;
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = cw.StartDate;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = cw.EndDate;
            pPerformFilter();
        }

        private void pBtnLastTimeClick(object sender, ItemClickEventArgs e)
        {
            // The start is 14 days before today and the end is today, for example a range that
            // runs from two weeks ago up to and including the current day.
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = DateTime.Today.AddDays(-14);
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = DateTime.Today;
            pPerformFilter();
        }

        private void pBtnSchedulersVisibleIntervalClick(object sender, ItemClickEventArgs e)
        {
            // Uses the calendar's visible range. If no handler answers, this falls back to today
            // through tomorrow.
            var visibleInterval = pGetSchedulerVisibleInterval();
            _BarEditItemDateStart.EditValue = _FilterGenerator.DateStart = visibleInterval.Start;
            _BarEditItemDateEnd.EditValue = _FilterGenerator.DateEnd = visibleInterval.End;
            pPerformFilter();
        }
    }
}
