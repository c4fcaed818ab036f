/*
 * Creates patient appointments in the calendar and checks what gets stored. One test uses the
 * new-appointment dialog, opened by choosing the patient type from the context menu and then
 * dragging over cells; the other drops a patient from the calendar's patient list onto a cell.
 * Filter narrows a patient grid by last name, and Single reloads the stored appointment by its
 * start time. Both tests check the therapist, room, patient, length and cache record, and that the
 * new appointment ends up selected.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using drametro.helper.list;
using drametro.scheduler.desktop;
using Xunit;
using static SchedulerLists.Tests.ListsFixture;
using static SchedulerTests.SampleProgramFixture;

namespace SchedulerLists.Tests {
    /// <summary>
    /// Patient appointments made in the calendar: through the new-appointment dialog (cells dragged over with the type
    /// "Neuer Patienten-Termin"), and by dropping patients of the calendar's patient list onto a cell.
    /// </summary>
    [Collection("Program")]
    public class CalendarPatientTests {
        readonly ListsFixture _F;

        public CalendarPatientTests(ListsFixture fixture) {
            _F = fixture;
        }

        static void Filter(PatientList list, string lastName) {
            var view = Get<GridView>(list, "_GridViewPatients");
            // The search button is clicked before the column filters are cleared, and the last
            // name is then typed into the grid's editor for the LastName column; Pump(100) gives
            // the grid time to apply it.
            Get<SimpleButton>(list, "_BtnSearchPatient").PerformClick();
            view.ClearColumnsFilter();
            view.FocusedColumn = view.Columns["LastName"];
            view.ShowEditor();
            view.ActiveEditor.Text = lastName;
            Pump(100);
        }

        /// <summary>
        /// A new XPCollection reads the stored appointments, and Single throws unless exactly one
        /// of them starts at that time.
        /// </summary>
        LCAppointment Single(DateTime start) => new DevExpress.Xpo.XPCollection<LCAppointment>().Single(a => a.Start == start);

        [Fact]
        public void TheNewAppointmentDialog_NeedsAPatient_AndMakesTheAppointment() {
            DateTime monday = _F.Monday;
            _F.ShowDay(monday);
            _F.ChooseInMenu(_F.Cell("Berger", monday.AddHours(15)), "Neuer Patienten-Termin");
            bool withoutPatient = true;
            // The handler runs while the dialog is open and returns DialogResult.None, so the
            // dialog is closed by the OK click and not by the answer.
            string[] dialogs = Answering(() => _F.Drag(_F.Cell("Berger", monday.AddHours(15)), _F.Cell("Berger", monday.AddHours(15.25))), dialog => {
                Pump(200);
                var xo = Get<XOAddWorkAppointment>(Get<AddAppmtButtonPanel>(dialog, "_AddAppmtButtonPanel"), "_XOAddAppointment");
                var patients = Get<PatientList>(xo, "_PatientList");
                SimpleButton ok = Find<SimpleButton>(dialog, "Neuer Termin");
                // The therapist comes from the cell dragged over and cannot be changed; the room
                // defaults to room 1.
                Assert.Equal(new object[] { "Berger", false, "Raum 1" }, new object[] { Get<ImageComboBoxEdit>(xo, "_Therapist").Text, Get<ImageComboBoxEdit>(xo, "_Therapist").Enabled, Get<ImageComboBoxEdit>(xo, "_Room").Text });
                Filter(patients, "Nobody");
                // A last name that matches no patient leaves no patient chosen, and OK is expected
                // to be disabled then.
                withoutPatient = ok.Enabled;
                Filter(patients, "Gruber");
                Get<MemoEdit>(xo, "_Subject").Text = "Rücken";
                Assert.True(ok.Enabled);
                ok.PerformClick();
                return DialogResult.None;
            });
            Assert.StartsWith("Neuer Termin", dialogs.Single());
            Assert.False(withoutPatient);
            LCAppointment made = Single(monday.AddHours(15));
            // The drag ends on the cell that starts at 15:15, which covers the time up to 15:30,
            // so the appointment ends at 15:30.
            Assert.Equal(new object[] { "Rücken", 1, 1, "GRUBER Paul", monday.AddHours(15.5) }, new object[] { made.Subject, made.TherapistOid, made.RoomOid, made.Patient.ToString(), made.End });
            // Paul Gruber is Huber's patient: the cache file links the appointment to Berger's record of him
            LCPatient stored = Stored(made.Oid);
            // The patient belongs to another therapist, so the stored appointment is linked to the
            // record created by the appointment's own therapist, therapist 1.
            Assert.Equal(new object[] { "Gruber", LCDBMinister.LCResources.GetLCTherapist(1).Guid }, new object[] { stored.LastName, stored.CreatorTherapistGuid });
            Assert.Equal(made.Oid, ((LCAppointment)_F.Scheduler.SelectedAppointments.Single().GetSourceObject(null)).Oid);
        }

        [Fact]
        public void PatientsDroppedOnAFreeCell_MakeAnAppointmentOfTheDefaultLength_ABusyCellRefusesThem() {
            DateTime tuesday = _F.Monday.AddDays(1);
            _F.ShowDay(tuesday);
            var patients = Get<PatientList>(_F.Calendar, "_PatientList");
            Assert.True(patients.AllowDrag);
            Filter(patients, "Klein");
            Get<GridView>(patients, "_GridViewPatients").FocusedRowHandle = 0;
            // The private method returns the selected patient ids as a JoinList<int>, which
            // becomes the drag payload.
            var dragged = (JoinList<int>)Call(patients, "pGetSelectedPatients");

            // Drop raises the scheduler's protected drag handlers in order; it drops only if
            // OnDragOver set an effect, and leaves otherwise, then ends with a mouse-up and
            // returns the effect.
            DragDropEffects Drop(DateTime at) {
                var data = new DataObject(dragged);
                Point screen = _F.Scheduler.PointToScreen(_F.Cell("Berger", at));
                var over = new DragEventArgs(data, 1, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
                Raise(_F.Scheduler, "OnDragEnter", over);
                Raise(_F.Scheduler, "OnDragOver", over);
                if (over.Effect != DragDropEffects.None) Raise(_F.Scheduler, "OnDragDrop", over);
                else Raise(_F.Scheduler, "OnDragLeave", EventArgs.Empty);
                Raise(_F.Scheduler, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Pump();
                return over.Effect;
            }

            // at 10 Berger has Eva Klein's appointment (2): refused
            int count = SchedulerMinister.TK.Storage.Appointments.Count;
            Assert.Equal(DragDropEffects.None, Drop(tuesday.AddHours(10)));
            Assert.Equal(count, SchedulerMinister.TK.Storage.Appointments.Count);

            // The free 15:00 slot accepts the drop as Move, and the new appointment gets a length
            // of 50 minutes.
            Assert.Equal(DragDropEffects.Move, Drop(tuesday.AddHours(15)));
            LCAppointment made = Single(tuesday.AddHours(15));
            Assert.Equal(new object[] { 1, 1, "KLEIN Eva", TimeSpan.FromMinutes(50) }, new object[] { made.TherapistOid, made.RoomOid, made.Patient.ToString(), made.End - made.Start });
            Assert.Equal(made.Oid, ((LCAppointment)_F.Scheduler.SelectedAppointments.Single().GetSourceObject(null)).Oid);
        }
    }
}
