/*
 * Drives the calendar's options popup through the shared OptionsFixture: most tests open a page
 * with Open, work its controls through Get, Mouse and PerformClick, then check the live calendar
 * and what Stored reads back from a fresh unit of work. Because Stored bypasses the in-memory
 * objects, it tells apart what is only shown from what has already been written to the cache.
 * Tests that open the popup close it with Close at the end, and the one that turns on change
 * confirmation resets it. The final test calls the resource minister's private work-time handler
 * by reflection to compare two storages.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.UI;
using drametro.ctrl;
using drametro.scheduler;
using drametro.scheduler.desktop;
using Xunit;
using static SchedulerOptions.Tests.OptionsFixture;
using static SchedulerTests.SampleProgramFixture;
using AppointmentType = drametro.scheduler.AppointmentType;

namespace SchedulerOptions.Tests {
    /// <summary>
    /// The jobs of the options popup, each through the controls' own handlers on its four pages: common settings,
    /// resources, time tables and permissions; and the slips mended in the calendar's cache classes.
    /// </summary>
    public class SchedulerOptionsTests : IClassFixture<OptionsFixture> {
        /// <summary>
        /// One fixture serves every test of the class, so the program, the session's user setting
        /// and the resource repository carry over from one test to the next.
        /// </summary>
        readonly OptionsFixture _F;

        public SchedulerOptionsTests(OptionsFixture fixture) {
            _F = fixture;
        }

        /// <summary>
        /// Days back to this week's Monday: DayOfWeek counts Sunday as 0, so (day + 6) % 7 gives
        /// Monday 0 and Sunday 6. On a Wednesday (3) that is 2 days back.
        /// </summary>
        static DateTime Monday => DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

        [Fact]
        public void Common_WeekdaysConfirmAndFiveColours_AppliedToTheCalendar_AndSaved() {
            var page = _F.Open<UCSchedulerOptionCommon>("Allgemein");
            var weekDays = Get<WeekDaysCheckEdit>(page, "_WeekDaysEdit");
            // The day checkboxes carry their DayOfWeek in Tag, so the Saturday box is picked by
            // its tag and not by its position.
            weekDays.Controls[0].Controls.OfType<CheckBox>().Single(c => (DayOfWeek)c.Tag == DayOfWeek.Saturday).Checked = true;
            _F.Scheduler.ActiveViewType = SchedulerViewType.WorkWeek;
            _F.Scheduler.Start = Monday;
            // The interval end is exclusive: Monday plus 6 days is Sunday 00:00, so the work week
            // now shows six days, Monday to Saturday.
            Assert.Equal(Monday.AddDays(6), _F.Scheduler.ActiveView.GetVisibleIntervals().End);
            Get<CheckEdit>(page, "_CheckConfirmChanges").Checked = true;

            var colours = new[] { "_ColorWorkTime", "_ColorFreeTime", "_ColorTreatment", "_ColorBlocker", "_ColorNote" };
            var chosen = new[] { Color.Gold, Color.Silver, Color.Coral, Color.Gray, Color.Khaki };
            for (int i = 0; i < 5; i++) Get<ColorEdit>(page, colours[i]).Color = chosen[i];
            SchedulerColorSchema schema = ResourceRepository.Repository.ResourceColorSchema();
            // The colours are compared as ARGB values because Color equality also compares names,
            // and a named colour is not equal to the same colour built from its ARGB value.
            Assert.Equal(new[] { Color.Gold, Color.Silver }.Select(c => c.ToArgb()), new[] { schema.CellLight, schema.Cell }.Select(c => c.ToArgb()));
            Color Label(AppointmentType type) => SchedulerMinister.TK.Storage.Appointments.Labels.GetById((int)type).Color;
            Assert.Equal(new[] { Color.Coral, Color.Gray, Color.Khaki }, new[] { Label(AppointmentType.Patient), Label(AppointmentType.Blocker), Label(AppointmentType.Note) });

            var stored = Stored<LCUserSetting>(LCSession.CurrentSession.UserSetting.Oid);
            Assert.Equal((WeekDays.WorkDays | WeekDays.Saturday, true), (stored.WeekDays, stored.ConfirmChanges));
            Assert.Equal(chosen.Select(c => c.ToArgb()), new[] { stored.ColorWorkTime, stored.ColorFreeTime, stored.ColorTreatment, stored.ColorBlocker, stored.ColorNote });
            // Later tests of this class run on the same session, so confirmation is switched off
            // again before the popup closes.
            LCSession.CurrentSession.UserSetting.ConfirmChanges = false;
            _F.Close();
        }

        [Fact]
        public void Resources_PickedByMouse_OrderUpDown_PartnerColourTypeAndDuration_SavedWhenThePopupCloses() {
            var page = _F.Open<UCSchedulerOptionStandards>("Ressourcen");
            var list = Get<GALVEFENUpDownListBox>(page, "_UpDownListBox");
            var box = Get<GALVEFENListBox>(list, "_UpDownListBoxControl");
            string[] Shown() => _F.Scheduler.ActiveView.GetResources().Select(r => r.Caption).ToArray();
            Assert.Equal(new[] { "Berger", "Huber", "Raum 1", "Raum 2" }, list.ItemsRange);
            Assert.Equal("Berger", list.SelectedValue);

            // Berger's default room: the rooms are offered
            var partner = Get<ImageComboBoxEdit>(page, "_ResourceComboBox");
            // For a therapist, the partner combo offers only the rooms; index 1 is Raum 2, the
            // resource with key 4 that the last assertion checks.
            Assert.Equal(new[] { "Raum 1", "Raum 2" }, partner.Properties.Items.Select(i => i.Description));
            partner.SelectedIndex = 1;

            // Index 3 is the fourth row, Raum 2. The press lands 5 px in from the row's left edge
            // and halfway down, so the selection goes through the list box's own mouse handlers.
            Rectangle row = box.GetItemRectangle(3);
            Mouse(box, "OnMouseDown", new Point(row.X + 5, row.Y + row.Height / 2));
            Mouse(box, "OnMouseUp", new Point(row.X + 5, row.Y + row.Height / 2));
            Pump();
            Assert.Equal("Raum 2", list.SelectedValue);
            Get<BarButtonItem>(list, "_BarButtonUp").PerformClick();
            Assert.Equal(new[] { "Berger", "Huber", "Raum 2", "Raum 1" }, list.ItemsRange);
            // The calendar's resource order follows each move at once, before the popup closes.
            Assert.Equal(list.ItemsRange, Shown());
            Get<BarButtonItem>(list, "_BarButtonDown").PerformClick();
            Assert.Equal(new[] { "Berger", "Huber", "Raum 1", "Raum 2" }, Shown());

            Get<ColorEdit>(page, "_ColorResource").Color = Color.Orange;
            Get<AppointmentLabelEdit>(page, "_AppointmentLabelEdit").SelectedIndex = 1;
            Get<ComboBoxEdit>(page, "_ComboBoxTerminDauer").SelectedIndex = 6;
            // The type, colour and duration chosen here are not written yet; the cache still holds
            // 30 until Close saves them, and the check after closing expects 60.
            Assert.Equal(30, Stored<LCResource>(4).DefaultAppointmentDuration);
            _F.Close();
            LCResource room = Stored<LCResource>(4);
            Assert.Equal((Color.Orange.ToArgb(), AppointmentType.Note, 60), (room.Color, room.DefaultAppointmentType, room.DefaultAppointmentDuration));
            Assert.Equal(4, Stored<LCResource>(1).DefaultLCResource);
        }

        [Fact]
        public void Resources_AddRenameAndDeleteARoom_ARoomInUseCantBeDeleted() {
            var page = _F.Open<UCSchedulerOptionStandards>("Ressourcen");
            var list = Get<GALVEFENUpDownListBox>(page, "_UpDownListBox");
            BarButtonItem add = Get<BarButtonItem>(list, "_BarButtonAdd"), remove = Get<BarButtonItem>(list, "_BarButtonDel");
            // Row 2 is Raum 1, a room in use, so its delete button stays off.
            list.SelectRow(2);
            Assert.Equal("Raum 1", list.SelectedValue);
            Assert.False(remove.Enabled);

            add.PerformClick();
            Pump();
            Assert.Equal("Neuer Raum", list.SelectedValue);
            Assert.True(remove.Enabled);
            // A rename is written to the cache right away, without closing the popup.
            Get<TextEdit>(page, "_TextEditName").EditValue = "Raum 3";
            Pump();
            LCResource added = LCDBMinister.LCResources.LCRoomResources.Single(r => r.Name == "Raum 3");
            Assert.Equal("Raum 3", Stored<LCRoom>(added.LCRoomOid).Name);
            Assert.Contains("Raum 3", _F.Scheduler.ActiveView.GetResources().Select(r => r.Caption));

            remove.PerformClick();
            _F.Close();
            Assert.DoesNotContain("Raum 3", list.ItemsRange);
            Assert.Null(Stored<LCResource>(added.Oid));
            Assert.DoesNotContain("Raum 3", _F.Scheduler.ActiveView.GetResources().Select(r => r.Caption));
        }

        [Fact]
        public void TimeTables_AddFromADate_PaintWorkAndFreeTime_SaveUndoAndDelete() {
            var page = _F.Open<UCSchedulerOptionTimeTable>("Zeitpläne");
            var combo = Get<ImageComboBoxEdit>(page, "_ResourceComboBox");
            // The combo lists the group captions next to the resources; Berger is preselected.
            Assert.Equal(new[] { "Meine Ressource", "Berger", "Räume | Geräte", "Raum 1", "Raum 2" }, combo.Properties.Items.Select(i => i.Description));
            Assert.Equal("Berger", ((LCResource)combo.EditValue).Name);
            var tables = Get<ListBoxControl>(page, "_ListTimeTable");
            Assert.Equal(new[] { "Standard Zeitplan", "Ganztags: gültig ab " + new DateTime(2000, 1, 1).ToShortDateString() }, tables.Items.Cast<object>().Select(t => t.ToString()));

            Get<PopupContainerEdit>(page, "_NewTimeTablePopUp").ShowPopup();
            // The new table starts on next week's Monday.
            Get<DateEdit>(page, "_DateEditGueltigAb").DateTime = Monday.AddDays(7);
            Get<TextEdit>(page, "_NewTimeTableName").EditValue = "Sommer";
            Find<SimpleButton>(Get<Control>(page, "_UCNewTimeTablePanel"), "OK").PerformClick();
            var table = (LCTimeTable)tables.SelectedItem;
            Assert.Equal("Sommer: gültig ab " + Monday.AddDays(7).ToShortDateString(), table.ToString());

            // Saturday 9-11 becomes work time; the gap 12-14 of Monday is taken out as free time and stays a gap
            var grid = Get<SchedulerControl>(page, "_Scheduler");
            // Eight wheel notches of -120 each scroll the week grid before any cell is looked up
            // by its start time.
            for (int i = 0; i < 8; i++) Mouse(grid, "OnMouseWheel", Point.Empty, wheel: -120);
            // The grid shows a template week in which 6 September 2014 is a Saturday and 1
            // September a Monday, matching days 6 and 1 below. The drag ends at the cell that
            // starts at 10:30, so with half-hour cells 9:00 to 11:00 is covered.
            Paint(grid, new DateTime(2014, 9, 6, 9, 0, 0), new DateTime(2014, 9, 6, 10, 30, 0), Get<Button>(page, "_BtnMakeWorkTime"));
            Paint(grid, new DateTime(2014, 9, 1, 12, 0, 0), new DateTime(2014, 9, 1, 13, 30, 0), Get<Button>(page, "_BtnRemoveWorkTime"));
            var times = Get<EditableWorkTimes>(page, "_ActualWorkTimes");
            bool Work(int day, int from, int to) => times.IsWorkTime(day, new TimeOfDayInterval(TimeSpan.FromHours(from), TimeSpan.FromHours(to)));
            // Expected: Saturday 9–11 is work and 11–12 is not; Monday keeps 11–12 and 14–15 but
            // not the 12–14 gap.
            Assert.Equal(new[] { true, false, true, true, false }, new[] { Work(6, 9, 11), Work(6, 11, 12), Work(1, 11, 12), Work(1, 14, 15), Work(1, 12, 14) });
            Get<SimpleButton>(page, "_ButtonSave").PerformClick();
            var stored = Stored<LCTimeTable>(table.Oid);
            Assert.Contains(stored.Coll_LCWorkTime, w => w.Day == 6 && w.TimeOfDayInterval.Equals(new TimeOfDayInterval(TimeSpan.FromHours(9), TimeSpan.FromHours(11))));
            // The gap splits Monday's work time into two stored entries.
            Assert.Equal(2, stored.Coll_LCWorkTime.Count(w => w.Day == 1));

            // Day 7 is Sunday; this unsaved stroke is taken back by Undo.
            Paint(grid, new DateTime(2014, 9, 7, 9, 0, 0), new DateTime(2014, 9, 7, 9, 30, 0), Get<Button>(page, "_BtnMakeWorkTime"));
            Assert.True(Get<EditableWorkTimes>(page, "_ActualWorkTimes").IsWorkTime(7, new TimeOfDayInterval(TimeSpan.FromHours(9), TimeSpan.FromHours(10))));
            Get<SimpleButton>(page, "_ButtonUndo").PerformClick();
            Assert.False(Get<EditableWorkTimes>(page, "_ActualWorkTimes").IsWorkTime(7, new TimeOfDayInterval(TimeSpan.FromHours(9), TimeSpan.FromHours(10))));

            Get<PopupContainerEdit>(page, "_RemoveTimeTablePopUp").ShowPopup();
            Find<SimpleButton>(Get<Control>(page, "_UCDeleteTimeTablePanel"), "OK").PerformClick();
            // Deleting the table leaves the two tables shown at the start.
            Assert.Equal(2, tables.Items.Count);
            Assert.Null(Stored<LCTimeTable>(table.Oid));
            _F.Close();
        }

        /// <summary>Drags over the time cells of the week grid from one start to the other, then presses the button.</summary>
        static void Paint(SchedulerControl grid, DateTime from, DateTime to, Button button) {
            // Single throws unless exactly one laid-out time cell across all containers starts at
            // that moment; the point returned is the cell's centre.
            Point Cell(DateTime start) {
                TimeCell cell = grid.ActiveView.ViewInfo.CellContainers.SelectMany(c => c.Cells).Cast<TimeCell>().Single(c => c.Interval.Start == start);
                return new Point(cell.Bounds.X + cell.Bounds.Width / 2, cell.Bounds.Y + cell.Bounds.Height / 2);
            }
            Mouse(grid, "OnMouseDown", Cell(from));
            Mouse(grid, "OnMouseMove", Cell(to));
            Mouse(grid, "OnMouseUp", Cell(to));
            // The drag only marks cells; the button turns the marked range into work or free time.
            button.PerformClick();
        }

        [Fact]
        public void Permissions_ReadWriteTakenAway_SavedThroughThePrivacyPanelAfterItsDelay_OrUndone() {
            var page = _F.Open<UCSchedulerOptionPermission>("Berechtigungen");
            var view = Get<GridView>(page, "_GridViewPermission");
            var grid = Get<GridControl>(page, "_GridPermission");
            SimpleButton save = Get<SimpleButton>(page, "_ButtonSave"), undo = Get<SimpleButton>(page, "_ButtonUndo"), accept = Get<SimpleButton>(page, "_ButtonAcceptDSGVO");
            var huber = (LCPermissionMatrixItem)view.GetRow(0);
            // Only Huber is listed.
            Assert.Equal(1, view.RowCount);
            Assert.Equal("Huber", huber.UserDisplayName);
            Assert.True(huber.ReadWrite);
            // A single mouse-down at the centre of Huber's write cell flips ReadWrite; no mouse-up
            // is sent.
            void Toggle() {
                Rectangle cell = view.GetViewInfo().GetGridCellInfo(0, view.Columns["ColumnWrite"]).Bounds;
                Mouse(grid, "OnMouseDown", new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            }

            Toggle();
            Assert.False(huber.ReadWrite);
            Assert.True(save.Enabled && undo.Enabled);
            Assert.Contains("nicht bearbeiten", view.GetRowPreviewDisplayText(0));
            undo.PerformClick();
            Assert.True(huber.ReadWrite);
            Assert.False(save.Enabled);

            Toggle();
            save.PerformClick();
            // Saving does not write anything at once; it first shows the privacy panel.
            Assert.True(Get<PanelControl>(page, "_DSGVOPanel").Visible);
            // This press comes before the panel's delay has passed, so the row stays changed.
            // After 2.3 s of pumping, the second press commits it and permission 1 is stored as
            // read-only.
            accept.PerformClick();
            Assert.True(huber.IsChanged);
            Pump(2300);
            accept.PerformClick();
            Assert.False(huber.IsChanged);
            Assert.Equal(PermissionType.ReadOnly, Stored<LCPermission>(1).PermissionType);
            _F.Close();
        }

        [Fact]
        public void Slips_ARoomIsActiveAgain_ATherapistStaysActive_AndWorkTimesOnlyForResourcesOfTheStorage() {
            LCResource room = LCDBMinister.LCResources.GetLCResource(4), berger = LCDBMinister.LCResources.GetLCResource(1);
            // A room can be made inactive and active again, while setting a therapist inactive
            // leaves it active.
            room.Aktiv = false;
            Assert.False(room.Aktiv);
            room.Aktiv = true;
            Assert.True(room.Aktiv);
            berger.Aktiv = false;
            Assert.True(berger.Aktiv);

            // a resource of another storage over the same resources gets no work times from the calendar's handler
            var other = new SchedulerStorage();
            SchedulerResourceMinister.PerformMapping(other);
            other.Resources.DataSource = LCDBMinister.LCResources;
            // The handler is private, so it is found and invoked by reflection on the module's
            // resource minister, with the calendar as sender.
            MethodInfo query = typeof(SchedulerResourceMinister).GetMethod("pQueryWorkTime", BindingFlags.Instance | BindingFlags.NonPublic);
            object minister = Get<object>(_F.Module, "_ResourceMinister");
            QueryWorkTimeEventArgs Ask(Resource resource) {
                // Asks for the work time of one day, Monday 00:00 to Tuesday 00:00.
                var e = new QueryWorkTimeEventArgs(new TimeInterval(Monday, Monday.AddDays(1)), resource);
                query.Invoke(minister, new object[] { _F.Scheduler, e });
                return e;
            }
            // The calendar storage's first resource gets two work-time intervals for that Monday,
            // while the same resource seen through the other storage gets none.
            Assert.Equal(2, Ask(_F.Scheduler.Storage.Resources.Items[0]).WorkTimes.Count);
            Assert.Empty(Ask(other.Resources.Items[0]).WorkTimes);
        }
    }
}
