/*
 * Drives the appointment list module through its ribbon items, its grid and its side panel, and
 * checks which sample appointments it shows and how the info panel describes the search. The
 * constructor clicks the remove button first, so each test starts from cleared criteria. Shown
 * reads the grid rows and keeps only the sample ids 1 to 5. Days computes the expected ids for a
 * date interval from the fixture's Monday, so the date checks hold on whatever day the tests run.
 * Tests that change shared sample data, user settings or message subscriptions restore them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using drametro.ctrl;
using drametro.helper;
using drametro.scheduler;
using drametro.scheduler.desktop;
using Appointment = DevExpress.XtraScheduler.Appointment;
using AppointmentStatus = DevExpress.XtraScheduler.AppointmentStatus;
using Xunit;
using static SchedulerLists.Tests.ListsFixture;
using static SchedulerTests.SampleProgramFixture;

namespace SchedulerLists.Tests {
    /// <summary>
    /// The appointment list module through its own handlers: the ribbon's search buttons and editors, the grid's focus,
    /// the side panel's editor and series viewer; and the jump from the calendar's search box.
    /// </summary>
    [Collection("Program")]
    public class AppointmentListTests {
        readonly ListsFixture _F;
        readonly AppointmentList _List;
        readonly GridView _View;

        public AppointmentListTests(ListsFixture fixture) {
            _F = fixture;
            // Show returns the module it opens, so the cast gives this test the list instance that
            // the later checks compare with the navigator's current module.
            _List = (AppointmentList)_F.Show("Terminliste");
            _View = Get<GridView>(_List, "_GridViewAppmtSearch");
            // Clearing all criteria leaves the list empty, which the editors test asserts before
            // it sets any criterion.
            Item<BarButtonItem>("Entf").PerformClick();
        }

        /// <summary>The sample appointments (1 to 5, Monday to Friday) the list shows.</summary>
        int[] Shown => Enumerable.Range(0, _View.RowCount).Select(i => ((LCAppointment)_View.GetRow(i)).Oid).Where(o => o <= 5).OrderBy(o => o).ToArray();

        /// <summary>
        /// The text starts with "Aktuelle Suche:" and a line break, followed by a sentence built
        /// from the active criteria.
        /// </summary>
        string Info => Get<InfoPanel>(_List, "_PanelInfo").Text;

        /// <summary>
        /// Items are matched by Name or by Caption because several buttons are found by a caption
        /// with an embedded newline, such as "Diese\nWoche"; First throws when nothing matches.
        /// </summary>
        T Item<T>(string name) where T : BarItem => _F.Form.Ribbon.Items.OfType<T>().First(i => i.Name == name || i.Caption == name);

        /// <summary>
        /// Last takes the editor the item created most recently, and callers cast it further to
        /// DateEdit, ButtonEdit or ImageComboBoxEdit as needed.
        /// </summary>
        TextEdit Editor(string name) => (TextEdit)Item<BarEditItem>(name).Editors.Last();

        /// <summary>The sample appointments from the first to the last day (Monday 0 .. Friday 4).</summary>
        int[] Days(DateTime from, DateTime to) => Enumerable.Range(1, 5).Where(o => _F.Monday.AddDays(o - 1) >= from && _F.Monday.AddDays(o - 1) <= to).ToArray();

        [Fact]
        public void QuickButtons_FilterByToday_ThisAndNextWeek_Last14Days_AndTheCalendarsSelection() {
            // The expected set comes from Days, so on a weekend it is empty; on a Wednesday,
            // Days(today, today) gives { 3 }.
            Item<BarButtonItem>("Heute").PerformClick();
            Assert.Equal(Days(DateTime.Today, DateTime.Today), Shown);
            Assert.Equal("Aktuelle Suche:" + Environment.NewLine + "Alle Termine am " + DateTime.Today.ToShortDateString(), Info);

            // All five appointments fall in this week, and the info text gives the range from
            // Monday to Monday plus 6 days, that is, Sunday.
            Item<BarButtonItem>("Diese\nWoche").PerformClick();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Shown);
            Assert.EndsWith("ab dem " + _F.Monday.ToShortDateString() + " bis zum " + _F.Monday.AddDays(6).ToShortDateString(), Info);
            // The samples exist only in the current week, so next week yields no rows, and the
            // warning label says so.
            Item<BarButtonItem>("Nächste\nWoche").PerformClick();
            Assert.Empty(Shown);
            Assert.Equal("Keine Termine gefunden!", Get<LabelControl>(_List, "_LabelWarning").Text);
            Item<BarButtonItem>("Letzten\n14 Tage").PerformClick();
            // The interval ends today, so on a Thursday Days gives { 1, 2, 3, 4 }.
            Assert.Equal(Days(DateTime.Today.AddDays(-14), DateTime.Today), Shown);

            // the calendar shows Tuesday and Wednesday: the list takes that interval
            var scheduler = Get<DesktopScheduler>(_F.Calendar, "_Scheduler");
            // Two days in day view starting on Tuesday give the calendar a selection of Tuesday
            // and Wednesday.
            scheduler.ActiveViewType = SchedulerViewType.Day;
            scheduler.DayView.DayCount = 2;
            scheduler.Start = _F.Monday.AddDays(1);
            Item<BarButtonItem>("Kalender\nAuswahl").PerformClick();
            // Days over Thursday alone always returns { 4 }, so the expected set is 2, 3, 4.
            Assert.Equal(new[] { 2, 3 }.Concat(Days(_F.Monday.AddDays(3), _F.Monday.AddDays(3))), Shown);
        }

        [Fact]
        public void Editors_FilterByDateRangeNameSubjectTherapistAndRoom_WithTheirDescription_AndRemoveClearsAll() {
            Assert.Empty(Shown);
            Assert.StartsWith("Gib mindestens ein Kriterium", Info);

            // a range typed into the date editors, searched with Enter (once the search button is free again)
            Pump(800);
            Editor("DateVon").EditValue = _F.Monday.AddDays(1);
            Editor("DateBis").EditValue = _F.Monday.AddDays(3);
            // OnKeyDown is protected, so Enter is raised through reflection; the range from
            // Tuesday to Thursday includes both ends and gives { 2, 3, 4 }.
            Raise(Editor("DateBis"), "OnKeyDown", new KeyEventArgs(Keys.Return));
            Pump();
            Assert.Equal(new[] { 2, 3, 4 }, Shown);
            // the end before the start: a warning, the dates stay as typed
            Editor("DateBis").EditValue = _F.Monday;
            Assert.Equal("Das Bis-Datum liegt vor dem Beginn", Get<LabelControl>(_List, "_LabelWarning").Text);

            // the name: each word in first or last name, other criteria kept
            ((ButtonEdit)Editor("DateBis")).PerformClick(((DateEdit)Editor("DateBis")).Properties.Buttons.First(b => b.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
            ((ButtonEdit)Editor("DateVon")).PerformClick(((DateEdit)Editor("DateVon")).Properties.Buttons.First(b => b.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
            // Both date editors were emptied with their Delete buttons, so the name is the only
            // criterion; ids 1 and 4 are the appointments of the patient the words match.
            Editor("Name").EditValue = "max muster";
            Item<BarButtonItem>("Suchen").PerformClick();
            Assert.Equal(new[] { 1, 4 }, Shown);
            Assert.Equal("Aktuelle Suche:" + Environment.NewLine + "Alle Termine mit 'max muster' im Namen", Info);
            Editor("Name").EditValue = null;
            // The lower-case "knie" still finds appointment 3, and only the subject is searched,
            // because the name was cleared.
            Editor("Betreff").EditValue = "knie";
            Item<BarButtonItem>("Suchen").PerformClick();
            Assert.Equal(new[] { 3 }, Shown);
            Assert.EndsWith("Alle Termine und mit 'knie' im Betreff", Info);

            // therapist and room search at once when chosen
            Editor("Betreff").EditValue = null;
            var therapist = (ImageComboBoxEdit)Editor("Therapeut");
            // No search click follows: choosing a therapist refilters the list at once, to { 3, 5
            // }.
            therapist.EditValue = therapist.Properties.Items.Single(i => (i.Value as LCResource)?.Name == "Huber").Value;
            Assert.Equal(new[] { 3, 5 }, Shown);
            Assert.EndsWith("Alle Termine bei Huber", Info);
            var room = (ImageComboBoxEdit)Editor("Raum");
            // The room is combined with the therapist already chosen, which narrows { 3, 5 } to {
            // 3 }.
            room.EditValue = room.Properties.Items.Single(i => (i.Value as LCResource)?.Name == "Raum 2").Value;
            Assert.Equal(new[] { 3 }, Shown);
            Assert.EndsWith("Alle Termine bei Huber im Raum Raum 2", Info);

            Item<BarButtonItem>("Entf").PerformClick();
            Assert.Empty(Shown);
            // Remove sets the four text and date editors to null and both combos back to
            // ComboDefaultValue.
            Assert.Equal(new object[] { null, null, null, null, AppointmentListMenuMinister.ComboDefaultValue, AppointmentListMenuMinister.ComboDefaultValue },
                new[] { "DateVon", "DateBis", "Name", "Betreff", "Therapeut", "Raum" }.Select(n => Item<BarEditItem>(n).EditValue));
        }
    
        [Fact]
        public void CopyPutsTheShownRowsOnTheClipboard_AsTabSeparatedText() {
            Item<BarButtonItem>("Diese\nWoche").PerformClick();
            Item<BarButtonItem>("Copy").PerformClick();
            // Copy writes a header line and then one line per grid row; empty entries are dropped
            // so a trailing line break adds no line.
            string[] lines = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Datum\tvon\tbis\tLocation\tName\tBetreff\tThp\tRaum", lines[0]);
            Assert.Equal(_View.RowCount + 1, lines.Length);
            // The row for appointment 3 is looked up by its grid index, plus 1 for the header; the
            // date format includes the weekday abbreviation, so it follows the current culture.
            Assert.Contains(_F.Monday.AddDays(2).ToString("ddd dd.MM.yyyy") + "\t08:00\t08:50\t", lines[1 + Array.IndexOf(Enumerable.Range(0, _View.RowCount).Select(i => ((LCAppointment)_View.GetRow(i)).Oid).ToArray(), 3)]);
        }

        [Fact]
        public void ARowFocused_ShowsInTheEditorAndTheSeries_WhichGoToThePatientsNextAndPreviousAppointment() {
            Item<BarButtonItem>("Diese\nWoche").PerformClick();
            var editor = Get<AppointmentEditor>(_List, "_AppointmentEditor");
            var series = Get<AppointmentSeriesViewer>(_List, "_AppointmentSerienViewer");
            // Focusing the row of appointment 1 and pumping messages lets the focus handlers fill
            // both the editor and the series viewer.
            _View.FocusedRowHandle = Enumerable.Range(0, _View.RowCount).Single(i => ((LCAppointment)_View.GetRow(i)).Oid == 1);
            Pump();
            Assert.Equal(1, editor.LCAppointment.Oid);
            Assert.True(editor.Visible);
            Assert.Equal("Erstbefundung", Get<MemoEdit>(editor, "_Subject").Text);
            var arrows = Get<ForBackwardButton>(editor, "_ForBackwardButton");
            // The caption is the patient's name; the left arrow is hidden because 1 is that
            // patient's first appointment, and the right arrow leads to 4.
            Assert.Equal(new object[] { "MUSTER Max", false, true }, new object[] { arrows.Caption, arrows.VisibleArrowLeft, arrows.VisibleArrowRight });
            var seriesGrid = Get<GridView>(series, "_GridView");
            Assert.True(series.Visible);
            Assert.Equal(new[] { 1, 4 }, Enumerable.Range(0, seriesGrid.RowCount).Select(i => ((LCAppointment)seriesGrid.GetRow(i)).Oid));

            // forward: the patient's next appointment (4), in the editor, the series and the list
            Press(arrows, new System.Drawing.Point(arrows.Width - 5, 5));
            Pump();
            Assert.Equal(4, editor.LCAppointment.Oid);
            Assert.Equal(4, ((LCAppointment)seriesGrid.GetFocusedRow()).Oid);
            // Going forward moves the focus in the series grid and in the list grid as well, not
            // only in the editor.
            Assert.Equal(4, ((LCAppointment)_View.GetFocusedRow()).Oid);
            Press(arrows, new System.Drawing.Point(5, 5));
            Pump();
            Assert.Equal(1, editor.LCAppointment.Oid);
        }
    
        [Fact]
        public void TheEditorChangesSubjectTherapistRoomAndStatus_ARefusedChangeRollsBack() {
            // Eva Klein's appointment (2) with Berger in Raum 1; Raum 2 blocked at that time
            var storage = SchedulerMinister.TK.Storage;
            // Appointments are matched by the XPObjectOid custom field, which holds the sample id.
            Appointment tuesday = storage.Appointments.Single(a => Equals(a.CustomFields["XPObjectOid"], 2));
            // The blocker covers exactly the time of appointment 2 on room 2's resource, so moving
            // that appointment to room 2 collides with it.
            Appointment blocker = storage.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
            blocker.LabelKey = (int)drametro.scheduler.AppointmentType.Blocker;
            blocker.Start = tuesday.Start;
            blocker.End = tuesday.End;
            blocker.ResourceIds.Add(LCDBMinister.LCResources.GetLCRoomResource(2).Oid);
            storage.Appointments.Add(blocker);
            try {
                Item<BarButtonItem>("Diese\nWoche").PerformClick();
                var editor = Get<AppointmentEditor>(_List, "_AppointmentEditor");
                // GetSourceObject yields the row object bound to the grid, so rows are compared by
                // reference.
                LCAppointment appointment = (LCAppointment)tuesday.GetSourceObject(storage);
                _View.FocusedRowHandle = Enumerable.Range(0, _View.RowCount).Single(i => _View.GetRow(i) == appointment);
                Pump();
                Assert.Same(tuesday, editor.Appointment);
                var therapist = Get<ImageComboBoxEdit>(editor, "_Therapist");
                var room = Get<ImageComboBoxEdit>(editor, "_Room");
                var status = Get<DevExpress.XtraScheduler.UI.AppointmentStatusEdit>(editor, "_Status");
                // Choose picks a combo item by resource name, and Status picks a status by Id; Now
                // snapshots the stored oids next to the names the combos show.
                void Choose(ImageComboBoxEdit combo, string name) => combo.EditValue = combo.Properties.Items.Single(i => (i.Value as LCResource)?.Name == name).Value;
                void Status(int id) => status.Status = status.Properties.Items.Select(i => (AppointmentStatus)i.Value).Single(st => Equals(st.Id, id));
                object[] Now() => new object[] { appointment.TherapistOid, appointment.RoomOid, ((LCResource)therapist.EditValue).Name, ((LCResource)room.EditValue).Name };

                // Raum 2 is blocked then: refused, the editor shows Raum 1 again and the flyout tells why
                Choose(room, "Raum 2");
                // The stored oids stay 1 and 1, and both combos are reset to their previous
                // values.
                Assert.Equal(new object[] { 1, 1, "Berger", "Raum 1" }, Now());
                Assert.True(Get<DevExpress.Utils.FlyoutPanel>(editor, "HorizFlyoutPanel").IsPopupOpen);
                Assert.StartsWith("Raum ist geschlossen", Get<AppointmentInfoPanelControl>(editor, "FlyOutPanelContent").Text);

                // Berger does not let Huber write: handing the appointment to Huber is refused with a message
                LCPermission grant = appointment.LCTherapist.GetPermissionGrantedToUserGuid(LCDBMinister.LCResources.GetLCTherapist(2).UserGuid);
                grant.PermissionType = PermissionType.ReadOnly;
                try {
                    // Answering closes the message box with OK and returns its text.
                    string message = Answering(DialogResult.OK, () => Choose(therapist, "Huber"));
                    Assert.Contains("Dieser Therapeut besitzt nicht die erforderlichen Rechte!", message);
                    Assert.Equal(new object[] { 1, 1, "Berger", "Raum 1" }, Now());
                }
                finally { grant.PermissionType = PermissionType.ReadWrite; }

                // allowed: Huber gets the appointment and his own record of the patient
                Get<MemoEdit>(editor, "_Subject").Text = "Nacken, Kontrolle";
                Choose(therapist, "Huber");
                Status(1);
                // The subject, therapist and status are written straight to the appointment, while
                // the room stays 1.
                Assert.Equal(new object[] { "Nacken, Kontrolle", 2, 1, 1 }, new object[] { appointment.Subject, appointment.TherapistOid, appointment.RoomOid, appointment.Status });
                // The appointment now points to the patient record created by therapist 2, not to
                // therapist 1's record.
                Assert.Equal(new object[] { "KLEIN Eva", LCDBMinister.LCResources.GetLCTherapist(2).Guid }, new object[] { appointment.Patient.ToString(), ((LCPatient)appointment.Patient).CreatorTherapistGuid });
                // stored so: the cache file links the appointment to Huber's record of Eva Klein
                LCPatient stored = Stored(2);
                Assert.Equal(new object[] { "Klein", LCDBMinister.LCResources.GetLCTherapist(2).Guid }, new object[] { stored.LastName, stored.CreatorTherapistGuid });

                // and back, so the sample stays as it was
                _View.FocusedRowHandle = Enumerable.Range(0, _View.RowCount).First(i => _View.GetRow(i) != appointment);
                _View.FocusedRowHandle = Enumerable.Range(0, _View.RowCount).Single(i => _View.GetRow(i) == appointment);
                Pump();
                Get<MemoEdit>(editor, "_Subject").Text = "Nacken";
                Choose(therapist, "Berger");
                Status(0);
                Assert.Equal(new object[] { 1, 1, "Berger", "Raum 1" }, Now());
                // Handing the appointment back also relinks it to therapist 1's record of the
                // patient.
                Assert.Equal(LCDBMinister.LCResources.GetLCTherapist(1).Guid, ((LCPatient)appointment.Patient).CreatorTherapistGuid);
            }
            finally {
                // Deleting the blocker raises a confirmation, which is answered with Yes.
                Answering(DialogResult.Yes, () => blocker.Delete());
            }
        }

        [Fact]
        public void AllAppointmentsOfThePatient_FromTheCalendarsEditor_OpenTheListFilteredByThePatient() {
            _F.Show("Kalender");
            var scheduler = Get<DesktopScheduler>(_F.Calendar, "_Scheduler");
            // Selecting appointment 4 in the scheduler loads it into the calendar's own editor,
            // whose button opens the list.
            Appointment thursday = SchedulerMinister.TK.Storage.Appointments.Single(a => Equals(a.CustomFields["XPObjectOid"], 4));
            scheduler.SelectedAppointments.Clear();
            scheduler.SelectedAppointments.Add(thursday);
            Pump();
            var editor = Get<AppointmentEditor>(_F.Calendar, "_AppointmentEditor");
            Get<BarButtonItem>(editor, "_BarButtonAllAppmts").PerformClick();
            Pump();
            // The button switches the navigator to the list module and fills the name criterion
            // with the patient's name, so only 1 and 4 remain, with 4 focused.
            Assert.Same(_List, _F.Form.ModulesNavigator.CurrentModule);
            Assert.Equal(new[] { 1, 4 }, Shown);
            Assert.Equal(4, ((LCAppointment)_View.GetFocusedRow()).Oid);
            Assert.EndsWith("mit 'MUSTER Max' im Namen", Info);
            Assert.Equal("MUSTER Max", Item<BarEditItem>("Name").EditValue);
        }

        [Fact]
        public void WithoutTheCalendarModule_TheListStartsWithToday() {
            LCUserSetting settings = LCSession.CurrentSession.UserSetting;
            // All stored search criteria are cleared, so the new menu has nothing to restore from
            // the settings.
            settings.SearchStartDate = settings.SearchEndDate = null;
            settings.SearchName = settings.SearchBetreff = null;
            settings.SearchAnwender = settings.SearchRaum = -1;
            // Without the calendar subscribed, the menu cannot take an interval from the calendar
            // and has to fall back to today.
            MsgDirector.Msg.UnSubscribe(_F.Calendar);
            try {
                var filter = new FilterGenerator();
                // The using block disposes the menu right after the check; the expected range runs
                // from today to the next day.
                using (new AppointmentListMenuMinister(_F.Form.Ribbon, filter))
                    Assert.Equal(new DateTime?[] { DateTime.Today, DateTime.Today.AddDays(1) }, new[] { filter.DateStart, filter.DateEnd });
            }
            finally { MsgDirector.Msg.Subscribe(_F.Calendar); }
        }
    }
}
