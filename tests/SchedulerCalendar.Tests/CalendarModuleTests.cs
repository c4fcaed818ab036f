/*
 * Drives the calendar module of the running sample program through its own handlers and checks the
 * scheduler's views, resources, appointments and stored records. All tests share one
 * CalendarFixture, so they work on the same form, scheduler and appointment storage, and what one
 * test leaves behind is still there for the next; some tests put back what they change in finally
 * blocks. Input reaches the controls through the fixture's Mouse and Raise helpers, which name the
 * On... handler to call, and Pump lets the message loop process it. Stored results are read
 * through a new XPO Session, so the database, not the program's cached objects, is checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.UI;
using drametro.ctrl;
using Appointment = DevExpress.XtraScheduler.Appointment;
using drametro.helper;
using drametro.scheduler.desktop;
using Xunit;
using static SchedulerCalendar.Tests.CalendarFixture;
using static SchedulerTests.SampleProgramFixture;

namespace SchedulerCalendar.Tests {
    /// <summary>
    /// The jobs of the calendar module, each through the module's own handlers: its buttons, ribbon items, date
    /// navigator, mouse and keys on the scheduler, context menu and search box.
    /// </summary>
    public class CalendarModuleTests : IClassFixture<CalendarFixture> {
        /// <summary>
        /// The shared fixture, with its form and scheduler, lives across all tests of this class.
        /// </summary>
        readonly CalendarFixture _F;
        readonly DesktopScheduler _Scheduler;

        public CalendarModuleTests(CalendarFixture fixture) {
            _F = fixture;
            _Scheduler = fixture.Scheduler;
        }

        /// <summary>
        /// Reads a private field of the module by name, such as a button or the calendar.
        /// </summary>
        T Field<T>(string name) => Get<T>(_F.Module, name);

        /// <summary>
        /// Caption of the arrows button, which shows the visible period: one date in the day view;
        /// in the work week the last day's date, then ", KW" and the week number.
        /// </summary>
        string Caption => Field<ForBackwardButton>("_ForBackwardButton").Caption;

        [Fact]
        public void StartsOnFreshUserSettings_InTheDayViewOfOneDay_WithTheSampleAppointments() {
            // InitialDayCount was read in the fixture's constructor before ShowDay could change
            // it, so it holds the fresh setting.
            Assert.Equal(1, _F.InitialDayCount);
            // Therapists come first, then rooms.
            Assert.Equal(new[] { "Berger", "Huber", "Raum 1", "Raum 2" }, _Scheduler.ActiveView.GetResources().Select(r => r.Caption));
            _Scheduler.ActiveViewType = SchedulerViewType.WorkWeek;
            _Scheduler.Start = _F.Monday;
            Pump(50);
            // appointments 1 to 4 in their therapist's and room's columns, the note 5 in Huber's only
            var shown = _Scheduler.ActiveView.ViewInfo.GetAllAppointmentViewInfos().Where(a => ((LCAppointment)a.Appointment.GetSourceObject(null)).Oid <= 5)
                                  .Select(a => a.Appointment.Subject + "@" + a.Resource.Caption).ToList();
            Assert.Contains("Erstbefundung@Berger", shown);
            Assert.Contains("Erstbefundung@Raum 1", shown);
            Assert.Contains("Knie links@Raum 2", shown);
            // Four appointments drawn once in the therapist's and once in the room's column, plus
            // the note in one column, make 4 × 2 + 1 = 9 views.
            Assert.Equal(9, shown.Count);
        }

        [Fact]
        public void Navigation_ThisWeekForwardBackwardToday_AndDaysPickedInTheCalendar() {
            // This week switches to the work week view starting on the fixture's Monday.
            Field<SimpleButton>("_BtnThisWeek").PerformClick();
            int week = DateTimeHelper.CalendarWeekEU(_F.Monday).Week;
            Assert.Equal(SchedulerViewType.WorkWeek, _Scheduler.ActiveViewType);
            Assert.Equal(_F.Monday, _Scheduler.Start);
            // Friday, Monday plus four days, is the last day of the work week and ends the caption
            // together with the EU calendar week.
            Assert.EndsWith(_F.Monday.AddDays(4).ToString("d. MMM yyyy") + ", KW " + week, Caption);

            var arrows = Field<ForBackwardButton>("_ForBackwardButton");
            // A press near the right edge of the arrows moves one week forward, one near the left
            // edge one week back.
            Mouse(arrows, "OnMouseDown", new Point(arrows.Width - 5, 5));
            Mouse(arrows, "OnMouseUp", new Point(arrows.Width - 5, 5));
            Assert.Equal(_F.Monday.AddDays(7), _Scheduler.Start);
            Assert.EndsWith(", KW " + DateTimeHelper.CalendarWeekEU(_F.Monday.AddDays(7)).Week, Caption);
            Mouse(arrows, "OnMouseDown", new Point(5, 5));
            Mouse(arrows, "OnMouseUp", new Point(5, 5));
            Assert.Equal(_F.Monday, _Scheduler.Start);

            _Scheduler.ActiveViewType = SchedulerViewType.Day;
            // Today moves the day view to the current date.
            Field<SimpleButton>("_BtnHeute").PerformClick();
            Assert.Equal(DateTime.Today, _Scheduler.Start);
            Assert.Equal(DateTime.Today.ToString("d. MMM yyyy"), Caption);

            // a day clicked in the calendar: the day view shows it; days dragged over: the day view shows them all
            Calendar calendar = Field<Calendar>("_Calendar");
            var navigator = Get<DateNavigator>(calendar, "_DateNavigator");
            // Two points on one row of the navigator's date grid: the first is clicked, then
            // dragged from to the second.
            Point first = new Point(navigator.Width / 2, 90), last = new Point(navigator.Width - 10, 90);
            Mouse(navigator, "OnMouseDown", first);
            Mouse(navigator, "OnMouseUp", first);
            DateTime day = calendar.SelectionStart.Date;
            // A single clicked day becomes the scheduler's start and also the end of the
            // selection.
            Assert.Equal(new[] { day, day }, new[] { _Scheduler.Start, calendar.SelectionEnd.Date });
            Assert.Equal(1, _Scheduler.DayView.DayCount);
            Assert.Equal(day.ToString("d. MMM yyyy"), Caption);
            Mouse(navigator, "OnMouseDown", first);
            Mouse(navigator, "OnMouseMove", last);
            Mouse(navigator, "OnMouseUp", last);
            Assert.Equal(SchedulerViewType.Day, _Scheduler.ActiveViewType);
            // Dragging over days shows them all in the day view: the day count is the difference
            // of the dates plus one, counting both ends.
            Assert.Equal((calendar.SelectionEnd.Date - day).Days + 1, _Scheduler.DayView.DayCount);
            Assert.True(_Scheduler.DayView.DayCount > 1);

            // in the month view a single day keeps the month view (the module's rule)
            _Scheduler.ActiveViewType = SchedulerViewType.Month;
            Mouse(navigator, "OnMouseDown", first);
            Mouse(navigator, "OnMouseUp", first);
            Assert.Equal(SchedulerViewType.Month, _Scheduler.ActiveViewType);
        }

        [Fact]
        public void RibbonItems_SwitchViews_GroupByDateOrResource_AndWorkTimeOnly() {
            var items = _F.Form.Ribbon.Items;
            // Distinct collapses repeated entries of an item in the ribbon's collection, so Single
            // finds just one.
            void Press<T>() where T : BarItem => items.OfType<T>().Distinct().Single().PerformClick();
            _Scheduler.Start = _F.Monday;

            Press<SwitchToDayViewItem>();
            Assert.Equal(SchedulerViewType.Day, _Scheduler.ActiveViewType);
            // the day view shows the work time of the therapists and rooms: Berger 8-12 and 14-18, Huber 8-13
            Assert.Equal(new TimeOfDayInterval(TimeSpan.FromHours(8), TimeSpan.FromHours(18)), _Scheduler.DayView.WorkTime);
            // With work time only, the first cell starts at 8:00; switched off, at midnight. The
            // second press switches it back on for the later tests.
            Assert.Equal(TimeSpan.FromHours(8), _F.Scheduler.ActiveView.ViewInfo.CellContainers[0].Cells[0].Interval.Start.TimeOfDay);
            Press<SwitchShowWorkTimeOnlyItem>();
            Assert.False(_Scheduler.DayView.ShowWorkTimeOnly);
            Assert.Equal(TimeSpan.Zero, _F.Scheduler.ActiveView.ViewInfo.CellContainers[0].Cells[0].Interval.Start.TimeOfDay);
            Press<SwitchShowWorkTimeOnlyItem>();

            Press<SwitchToWeekViewItem>();
            Assert.Equal(SchedulerViewType.Week, _Scheduler.ActiveViewType);
            // The week view covers seven days from Monday, so its intervals end on the next
            // Monday.
            Assert.Equal(_F.Monday.AddDays(7), _Scheduler.ActiveView.GetVisibleIntervals().End);
            Press<SwitchToMonthViewItem>();
            // The month view spans five whole weeks, 35 days.
            Assert.Equal(35, _Scheduler.ActiveView.GetVisibleIntervals().Duration.Days);
            Press<SwitchToTimelineViewItem>();
            Assert.Equal(SchedulerViewType.Timeline, _Scheduler.ActiveViewType);

            Press<SwitchToWorkWeekViewItem>();
            // The work week ends after Friday, five days from Monday.
            Assert.Equal(_F.Monday.AddDays(5), _Scheduler.ActiveView.GetVisibleIntervals().End);
            Press<GroupByDateItem>();
            Assert.Equal(SchedulerGroupType.Date, _Scheduler.GroupType);
            // grouped by date: the day headers come first, the resources below each day
            var headers = _Scheduler.ActiveView.ViewInfo.CellContainers.Take(4).Select(c => c.Resource.Caption + " " + c.Interval.Start.Day);
            // With four resources, the first four containers all belong to Monday.
            Assert.Equal(new[] { "Berger", "Huber", "Raum 1", "Raum 2" }.Select(r => r + " " + _F.Monday.Day), headers);
            Press<GroupByResourceItem>();
            Assert.Equal(SchedulerGroupType.Resource, _Scheduler.GroupType);
            // Grouped by resource, Berger's containers come first, Monday to Thursday.
            Assert.Equal(Enumerable.Range(0, 4).Select(d => "Berger " + _F.Monday.AddDays(d).Day),
                         _Scheduler.ActiveView.ViewInfo.CellContainers.Take(4).Select(c => c.Resource.Caption + " " + c.Interval.Start.Day));
        }

        [Fact]
        public void RibbonGalleries_ShowOrHideTherapistsAndRooms_TheLastVisibleStays() {
            // Galleries are keyed by caption; Distinct as in the view test.
            var galleries = _F.Form.Ribbon.Items.OfType<RibbonGalleryBarItem>().Distinct().ToDictionary(g => g.Caption);
            InRibbonGallery therapists = galleries["Therapeuten"].Gallery, rooms = galleries["Räume"].Gallery;
            GalleryItem Item(InRibbonGallery gallery, string caption) => gallery.Groups[0].Items.Single(i => i.Caption == caption);
            IEnumerable<string> Shown() => _Scheduler.ActiveView.GetResources().Select(r => r.Caption);
            try {
                therapists.PerformItemClick(Item(therapists, "Huber"));
                rooms.PerformItemClick(Item(rooms, "Raum 2"));
                // Hiding Huber and Raum 2 leaves one therapist and one room, and Huber's resource
                // setting is stored as hidden.
                Assert.Equal(new[] { "Berger", "Raum 1" }, Shown());
                Assert.False(LCDBMinister.CollLCResourceSetting.Single(s => s.Resource.Name == "Huber").Visible);
                // A hidden item gets a different image than a shown one.
                Assert.NotSame(Item(therapists, "Huber").Image, Item(therapists, "Berger").Image);
                rooms.PerformItemClick(Item(rooms, "Raum 1"));
                therapists.PerformItemClick(Item(therapists, "Berger"));
                // Hiding Raum 1 works because Berger is still shown, but the click on Berger, the
                // last visible resource, leaves him shown.
                Assert.Equal(new[] { "Berger" }, Shown());
            }
            finally {
                // Clicks the three hidden items again to show them; Berger was never hidden, so he
                // is left out.
                foreach (var (gallery, caption) in new[] { (therapists, "Huber"), (rooms, "Raum 1"), (rooms, "Raum 2") })
                    gallery.PerformItemClick(Item(gallery, caption));
            }
            Assert.Equal(new[] { "Berger", "Huber", "Raum 1", "Raum 2" }, Shown());
        }

        [Fact]
        public void ContextMenuChoosesTheNextType_DraggingOverCellsCreatesANoteOrBlocker_UnlessTheSlotIsBusy() {
            DateTime wednesday = _F.Monday.AddDays(2);
            _F.ShowDay(wednesday);
            // The count before the test, to check that refused blockers add nothing.
            int count = SchedulerMinister.TK.Storage.Appointments.Count;
            // Right-clicks the resource's cell at the hour, clicks the item with the caption and
            // returns the visible captions; the chosen item sets the type the next drag over cells
            // creates.
            string[] Choose(string resource, int hour, string caption) {
                SchedulerPopupMenu menu = _F.RightClick(_F.Cell(resource, wednesday.AddHours(hour)));
                var items = menu.Items.Where(i => i.Visible).Select(i => i.Caption).ToArray();
                menu.Items.Single(i => i.Caption == caption).GenerateClickEvent();
                return items;
            }
            Assert.Equal(new[] { "Neuer Patienten-Termin", "Neue Notiz", "Neuer Urlaub, Fortbildung", "Heute" }, Choose("Huber", 10, "Neue Notiz"));
            // The drag from 10:00 to the 10:30 cell creates a note that includes that last
            // quarter-hour cell, so it lasts until 10:45; its label key is 1.
            _F.Drag(_F.Cell("Huber", wednesday.AddHours(10)), _F.Cell("Huber", wednesday.AddHours(10.5)));
            Appointment note = _Scheduler.SelectedAppointments.Single();
            Assert.Equal(new object[] { 1, wednesday.AddHours(10), wednesday.AddHours(10.75) }, new object[] { note.LabelKey, note.Start, note.End });
            Assert.Equal(drametro.scheduler.AppointmentType.Note, ((LCAppointment)note.GetSourceObject(null)).AppointmentType);
            // A positive Oid shows the note was stored.
            Assert.True(((LCAppointment)note.GetSourceObject(null)).Oid > 0);

            // a blocker over Huber's patient at 8:00, or Raum 2's, is refused; elsewhere it is made
            Choose("Huber", 9, "Neuer Urlaub, Fortbildung");
            // Both blocker drags run upwards from 9:00 to the 8:30 cell, over the busy 8:00 slot.
            _F.Drag(_F.Cell("Huber", wednesday.AddHours(9)), _F.Cell("Huber", wednesday.AddHours(8.5)));
            Assert.Contains("Neue Raum-Sperre", Choose("Raum 2", 9, "Neue Raum-Sperre"));
            _F.Drag(_F.Cell("Raum 2", wednesday.AddHours(9)), _F.Cell("Raum 2", wednesday.AddHours(8.5)));
            // Only the note is new, so neither blocker over the busy slot was kept.
            Assert.Equal(count + 1, SchedulerMinister.TK.Storage.Appointments.Count);
            Choose("Raum 2", 11, "Neue Raum-Sperre");
            _F.Drag(_F.Cell("Raum 2", wednesday.AddHours(11)), _F.Cell("Raum 2", wednesday.AddHours(11.25)));
            Appointment blocker = _Scheduler.SelectedAppointments.Single();
            // A room blocker has label key 2 and is tied to the room it was drawn in.
            Assert.Equal(new object[] { 2, "Raum 2" }, new object[] { blocker.LabelKey, ((LCAppointment)blocker.GetSourceObject(null)).LCRoom.Name });

            // a patient appointment opens its dialog; after each new one the type is the resource's default again
            Choose("Berger", 15, "Neuer Patienten-Termin");
            // Answering cancels the new-appointment dialog the drag opens and returns its title
            // and texts.
            string dialog = _F.Answering(DialogResult.Cancel, () => _F.Drag(_F.Cell("Berger", wednesday.AddHours(15)), _F.Cell("Berger", wednesday.AddHours(15.25))));
            Assert.StartsWith("Neuer Termin", dialog);
            // Two appointments were added in all, the note and the room blocker; the cancelled
            // dialog stored none.
            Assert.Equal(count + 2, SchedulerMinister.TK.Storage.Appointments.Count);
        }

        /// <summary>The lines of the red or yellow flag of the last drag or resize.</summary>
        string[] FlagLines() {
            // Reads the flag panel's private list; a null list yields an empty array.
            var info = Get<System.Collections.Generic.List<string>>(Field<object>("_PanelAppointmentFlag"), "_AppointmentCheckInfo");
            return info?.ToArray() ?? new string[0];
        }

        [Fact]
        public void MoveCopyAndResize_TheConflictCheckRefusesABusySlot_AndTheFlagSaysWhy() {
            _Scheduler.ActiveViewType = SchedulerViewType.WorkWeek;
            _Scheduler.Start = _F.Monday;
            DateTime monday = _F.Monday, tuesday = monday.AddDays(1);
            Appointment first = _F.Appointment(1), second = _F.Appointment(2);
            int count = SchedulerMinister.TK.Storage.Appointments.Count;
            // A point 8 pixels below the top of the appointment in Berger's column, where a press
            // grabs it to move, unlike the bottom edge used for resizing below.
            Point Top(Appointment a) { Rectangle r = _F.Bounds(a, "Berger"); return new Point(r.X + r.Width / 2, r.Y + 8); }

            // onto Berger's Tuesday 10:00 patient: refused while dragging, nothing moves
            Mouse(_Scheduler, "OnMouseDown", Top(first));
            Mouse(_Scheduler, "OnMouseMove", _F.Cell("Berger", tuesday.AddHours(10), -2));
            // The flag reports the clash while the button is still down, before the drop.
            Assert.Contains("Therapeut nicht verfügbar", FlagLines());
            Mouse(_Scheduler, "OnMouseUp", _F.Cell("Berger", tuesday.AddHours(10), -2));
            // The drop is refused, so appointment 1 keeps its Monday 9:00 start.
            Assert.Equal(monday.AddHours(9), first.Start);

            // onto the free Tuesday 11:00: moved with its room, and so stored
            _F.Drag(Top(first), _F.Cell("Berger", tuesday.AddHours(11), -2));
            // A new XPO session reads the stored row rather than the objects the program holds.
            var stored = new DevExpress.Xpo.Session().GetObjectByKey<LCAppointment>(1);
            // The 50-minute length, therapist 1 and room 1 go with the move.
            Assert.Equal(new object[] { tuesday.AddHours(11), tuesday.AddHours(11).AddMinutes(50), 1, 1 },
                         new object[] { stored.Start, stored.End, stored.TherapistOid, stored.RoomOid });

            // with Ctrl: a copy of the Tuesday patient on Wednesday, the original stays
            Raise(_Scheduler, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            _F.Drag(Top(second), _F.Cell("Berger", tuesday.AddDays(1).AddHours(10), -2));
            Raise(_Scheduler, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
            Assert.Equal(count + 1, SchedulerMinister.TK.Storage.Appointments.Count);
            Assert.Equal(tuesday.AddHours(10), second.Start);
            Appointment copy = _Scheduler.SelectedAppointments.Single();
            // The copy gets the original's patients and both resources, therapist and room.
            Assert.Equal(new object[] { tuesday.AddDays(1).AddHours(10), second.CustomFields["PersonenIds"], 2 },
                         new object[] { copy.Start, copy.CustomFields["PersonenIds"], copy.ResourceIds.Count });

            // the bottom edge of the moved one to 12:30; the Tuesday 10:00 one may not reach into 11:00
            Rectangle moved = _F.Bounds(first, "Berger");
            // Dropping the bottom edge on the 12:15 cell ends the appointment after that cell, at
            // 12:30.
            _F.Drag(new Point(moved.X + moved.Width / 2, moved.Bottom - 2), _F.Cell("Berger", tuesday.AddHours(12.25)));
            Assert.Equal(tuesday.AddHours(12.5), first.End);
            Rectangle busy = _F.Bounds(second, "Berger");
            Mouse(_Scheduler, "OnMouseDown", new Point(busy.X + busy.Width / 2, busy.Bottom - 2));
            Mouse(_Scheduler, "OnMouseMove", _F.Cell("Berger", tuesday.AddHours(11.25)));
            Assert.Equal(new[] { "Therapeut nicht verfügbar", "Raum nicht verfügbar" }, FlagLines().Take(2));
            Mouse(_Scheduler, "OnMouseUp", _F.Cell("Berger", tuesday.AddHours(11.25)));
            // Stretching the 10:00 appointment to 11:15 would overlap the moved one from 11:00 in
            // therapist and room, so the flag names both and the end stays at 10:50.
            Assert.Equal(tuesday.AddHours(10).AddMinutes(50), second.End);
        }

        [Fact]
        public void ContextMenu_CopyPaste_ChangeStatus_MarkSeriesStart_AndDeleteAfterAsking() {
            DateTime thursday = _F.Monday.AddDays(3);
            _F.ShowDay(thursday);
            Appointment fourth = _F.Appointment(4);
            var lc = (LCAppointment)fourth.GetSourceObject(null);
            Rectangle r = _F.Bounds(fourth, "Berger");
            SchedulerPopupMenu menu = _F.RightClick(new Point(r.X + r.Width / 2, r.Y + 8));
            Assert.Equal(new[] { "Patienten aufrufen", "Patientenbuch: Neue Serie", "Alle Termine dieses Patienten", "Als Beginn einer Serie festlegen",
                                 "Status ändern", "Kopieren", "Löschen", "Mit einer Aufgabe verbinden" },
                         menu.Items.Where(i => i.Visible).Select(i => i.Caption));
            menu.Items.Single(i => i.Caption == "Kopieren").GenerateClickEvent();

            // pasting needs a slot where the copy's therapist and room are free
            DevExpress.Utils.Menu.DXMenuItem Paste(int quarters) =>
                _F.RightClick(_F.Cell("Berger", thursday.AddHours(quarters / 4.0))).Items.Single(i => i.Caption.EndsWith("Kopierten Termin einfügen"));
            // Paste takes quarter hours from midnight: 33 is 8:15, where the copy's therapist or
            // room is not free, so the item is disabled; 44 is 11:00.
            Assert.False(Paste(33).Enabled);
            int count = SchedulerMinister.TK.Storage.Appointments.Count;
            Paste(44).GenerateClickEvent();
            // Pump lets the paste finish before the selection is read.
            Pump();
            Appointment pasted = _Scheduler.SelectedAppointments.Single();
            Assert.Equal(count + 1, SchedulerMinister.TK.Storage.Appointments.Count);
            // The pasted appointment starts at the clicked 11:00 and keeps the 50-minute length
            // and the patients.
            Assert.Equal(new object[] { thursday.AddHours(11), thursday.AddHours(11).AddMinutes(50), fourth.CustomFields["PersonenIds"] },
                         new object[] { pasted.Start, pasted.End, pasted.CustomFields["PersonenIds"] });

            menu = _F.RightClick(new Point(r.X + r.Width / 2, r.Y + 8));
            menu.Items.Single(i => i.Caption == "Als Beginn einer Serie festlegen").GenerateClickEvent();
            ((SchedulerPopupMenu)menu.Items.Single(i => i.Caption == "Status ändern")).Items.Single(i => i.Caption == "Abgesagt").GenerateClickEvent();
            var stored = new DevExpress.Xpo.Session().GetObjectByKey<LCAppointment>(lc.Oid);
            // Both menu choices reach the database at once, as the new session's read shows.
            Assert.Equal(new object[] { true, drametro.scheduler.AppointmentStatus.Cancelled }, new object[] { stored.IsStart, stored.AppointmentStatus });

            // deleting asks first when changes are to be confirmed
            LCSession.CurrentSession.UserSetting.ConfirmChanges = true;
            try {
                Rectangle p = _F.Bounds(pasted, "Berger");
                DevExpress.Utils.Menu.DXMenuItem Delete() => _F.RightClick(new Point(p.X + p.Width / 2, p.Y + 8)).Items.Single(i => i.Caption == "Löschen");
                // Answering No keeps the appointment; the question's title begins with Online
                // Kalender.
                string question = _F.Answering(DialogResult.No, () => Delete().GenerateClickEvent());
                Assert.StartsWith("Online Kalender", question);
                Assert.False(pasted.IsDisposed);
                _F.Answering(DialogResult.Yes, () => Delete().GenerateClickEvent());
                // Answering Yes deletes it: its object is disposed and the count is back to what
                // it was before the paste.
                Assert.True(pasted.IsDisposed);
                Assert.Equal(count, SchedulerMinister.TK.Storage.Appointments.Count);
            }
            finally { LCSession.CurrentSession.UserSetting.ConfirmChanges = false; }
        }

        [Fact]
        public void TypingOnTheSelectedAppointment_EditsItsSubjectInPlace() {
            DateTime friday = _F.Monday.AddDays(4);
            _F.ShowDay(friday);
            Appointment note = _F.Appointment(5);
            Rectangle r = _F.Bounds(note, "Huber");
            _F.Click(new Point(r.X + r.Width / 2, r.Y + 8));
            Assert.Same(note, _Scheduler.SelectedAppointments.Single());
            // The key press on the selected appointment opens an in-place TextBox whose text
            // already includes the typed character.
            Raise(_Scheduler, "OnKeyPress", new KeyPressEventArgs('2'));
            Pump();
            TextBox editor = _Scheduler.Controls.OfType<TextBox>().Single();
            Assert.Equal("Teambesprechung 2", editor.Text);
            // Enter writes the text to the appointment and the database and closes the editor.
            Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal("Teambesprechung 2", note.Subject);
            Assert.Equal("Teambesprechung 2", new DevExpress.Xpo.Session().GetObjectByKey<LCAppointment>(5).Subject);
            Assert.Empty(_Scheduler.Controls.OfType<TextBox>());
        }

        /// <summary>
        /// Records, in arrival order, the module type name of each module activation and the search
        /// name of each patient search.
        /// </summary>
        class Listener : IMsgListener {
            public readonly List<string> Seen = new List<string>();
            /// <summary>
            /// Built anew on every read, with one subscription per message type.
            /// </summary>
            public Abonnements MsgSubscription {
                get {
                    var my = new Abonnements();
                    my.AddAbonnement(new Abonnement(typeof(MsgActivateThisModule), new MsgForYou<MsgActivateThisModule>(m => Seen.Add(m.TypeOfModule.Name))));
                    my.AddAbonnement(new Abonnement(typeof(MsgSearchPatientInAppointmentList), new MsgForYou<MsgSearchPatientInAppointmentList>(m => Seen.Add(m.SearchName))));
                    return my;
                }
            }
        }

        [Fact]
        public void SearchBox_AsksTheAppointmentListForTwoCharactersOrMore() {
            var search = Field<ButtonEdit>("_TextSearchTermin");
            var listener = new Listener();
            MsgDirector.Msg.Subscribe(listener);
            try {
                search.EditValue = "M";
                Raise(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // One character is too short: Return sends nothing.
                Assert.Empty(listener.Seen);
                search.EditValue = "Mu";
                Raise(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // The box's first button sends the same two messages as Return: activate the
                // appointment list, then search.
                search.PerformClick(search.Properties.Buttons[0]);
                Assert.Equal(new[] { "AppointmentList", "Mu", "AppointmentList", "Mu" }, listener.Seen);
            }
            finally {
                // Unsubscribing first keeps the listener from recording the switch back below.
                MsgDirector.Msg.UnSubscribe(listener);
                // the search switched to the appointment list: back to the calendar for the other tests
                MsgDirector.Msg.Distribute(new MsgActivateThisModule(typeof(SchedulerModule)));
            }
        }
    }
}
