/*
 * Exercises the scheduler's persistence, conflict, series, permission and work-time rules against
 * a real SQLite calendar database. The constructor initializes the session minister, points the
 * SQLite connection at a fresh temporary folder, logs in as an admin therapist and opens a
 * transaction before saving a therapist, a room and a patient. Dispose rolls that transaction
 * back, switches the database name away and deletes the folder. Tests that must read data back
 * from a later transaction call Reload, which commits and at once begins again, so Dispose always
 * has an open transaction to roll back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using drametro.scheduler;
using Xunit;

// The session minister and its session are process-wide, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scheduler.Tests {
    /// <summary>
    /// Each test opens its own calendar database in a temporary file, logged in as the admin therapist
    /// Anna with her room and patient saved, inside an open transaction.
    /// </summary>
    public class SchedulerTests : IDisposable {
        /// <summary>
        /// Base day of most appointments; Appt adds fractional hours to it, so 9.5 means 9:30 on
        /// this day.
        /// </summary>
        static readonly DateTime Tuesday = new DateTime(2030, 3, 12);   // a work day without holiday
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own folder, and
        /// the constructor and Dispose run around each one.
        /// </summary>
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "sched-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// _UserA is the logged-in admin and Anna's user; _UserB is logged in by the tests that
        /// need a second therapist, Bob.
        /// </summary>
        readonly Guid _UserA = Guid.NewGuid(), _UserB = Guid.NewGuid();
        readonly Therapist _Anna;
        readonly Room _Room;
        readonly Patient _Max;

        /// <summary>
        /// Shorthand for the process-wide session that holds the logged-in user and the open
        /// transaction.
        /// </summary>
        static Session S => Session.CurrentSession;

        public SchedulerTests() {
            SQLiteSessionMinister.Initialize();
            // The folder and name are set before the first login or save, so the first database
            // access goes to the temporary file.
            drametro.scheduler.SQLiteConnection.DBFolder = _Folder;
            drametro.scheduler.SQLiteConnection.DBName = "calendar";
            S.LoginUser(CalendarUserRole.AdminTherapist, _UserA);
            S.BeginTransaction();
            // Anna gets _UserA's guid, the user logged in above; the permission tests rely on this
            // when they find her writable for that user.
            _Anna = Save(new Therapist(_UserA, "Anna", "Berger", "Anna"));
            _Room = Save(new Room("Raum 1"));
            _Max = Save(new Patient(_Anna, "Max", "Muster"));
        }

        public void Dispose() {
            S.RollbackTransaction();
            // Setting the name to another database moves the connection off the temporary file
            // before the folder is deleted; a failed delete is ignored so that cleanup can't fail
            // a test.
            drametro.scheduler.SQLiteConnection.DBName = "closed";
            try { Directory.Delete(_Folder, true); } catch { }
        }

        /// <summary>
        /// Saves and returns the same object, so creating and saving fit in one expression;
        /// afterwards the object has its Guid.
        /// </summary>
        static T Save<T>(T obj) where T : PersistencyBase { obj.Save(); return obj; }

        /// <summary>
        /// Commits and opens a new transaction at once. Grants and work-time models are read back
        /// only after this, as the comments at those calls note.
        /// </summary>
        static void Reload() { S.CommitTransaction(); S.BeginTransaction(); }

        /// <summary>
        /// Builds an appointment without saving it: from and to are hours added to day, and a null
        /// therapist, room or patient leaves that resource out. Example: day Tuesday, 9.5 to 10.5
        /// gives 9:30 to 10:30.
        /// </summary>
        static Appointment Appt(Therapist th, Room room, Patient pat, DateTime day, double from, double to, AppointmentType type = AppointmentType.Work)
            => new Appointment(th, room, pat, day.AddHours(from), day.AddHours(to)) { AppointmentType = type };

        /// <summary>
        /// Counts the revision rows of one object guid with the given status, read through SQL
        /// rather than the object layer.
        /// </summary>
        static long Revisions(Guid guid, int status) => (long)Database.ExecuteScalar("SELECT count(*) FROM revision WHERE guid = ? AND status = ?;", guid, status);

        [Fact]
        public void RevisionedObjects_UpdateAddsRevision_DeleteHidesThem_NonRevisionedById() {
            var guid = _Room.Guid.Value;
            _Room.DisplayName = "Raum 2";
            _Room.Save();
            Assert.Equal("Raum 2", PersistencyBase.Select<Room>(guid, true).DisplayName);
            // One update leaves the room with one revision row of status 0 and one of status 1.
            Assert.Equal(1, Revisions(guid, 0));
            Assert.Equal(1, Revisions(guid, 1));

            _Room.Delete();
            Assert.Null(PersistencyBase.Select<Room>(guid, true));
            // The delete adds a second status-1 row and one status-2 row, and Select no longer
            // finds the room.
            Assert.Equal(2, Revisions(guid, 1));
            Assert.Equal(1, Revisions(guid, 2));

            // Devices are not revisioned: UpdateOrInsert with the same guid keeps the ID,
            // overwrites the hardware name, and the device is selected by ID, not by guid.
            var deviceGuid = Guid.NewGuid();
            var id = Device.UpdateOrInsert(deviceGuid, "PC1").ID.Value;
            Assert.Equal(id, Device.UpdateOrInsert(deviceGuid, "PC2").ID);
            Assert.Equal("PC2", NonRevisionBase.Select<Device>(id, true).HardwareName);

            // an update whose data row can't be written leaves the saved revision current
            var kept = Save(new Room("Raum 4"));
            // The temporary trigger aborts every insert into room, so the failing Save shows that
            // an update writes a new room row rather than changing the old one.
            Database.ExecuteNonQuery("CREATE TEMP TRIGGER refuse BEFORE INSERT ON room BEGIN SELECT RAISE(ABORT, 'refused'); END;");
            kept.DisplayName = "Raum 5";
            Assert.ThrowsAny<Exception>(() => kept.Save());
            Database.ExecuteNonQuery("DROP TRIGGER refuse;");
            // Reads the name through the row of the status-0 revision, so the in-memory object,
            // which still holds the new name, plays no part in the check.
            Assert.Equal("Raum 4", Database.ExecuteScalar("SELECT t.display_name FROM revision r JOIN room t ON t.revision_id = r.id WHERE r.guid = ? AND r.status = 0;", kept.Guid));
        }

        [Fact]
        public void Session_RollbackDiscards_SchemaKeptOnReopen() {
            // Commits the fixture's saves first, so the rollback below discards only the room
            // saved next and the reopened file still holds Anna's room.
            Reload();
            var discarded = Save(new Room("Raum 3")).Guid.Value;
            // From here on no transaction is open until the BeginTransaction at the end, which
            // Dispose needs for its own rollback.
            S.RollbackTransaction();

            drametro.scheduler.SQLiteConnection.DBPassword = "geheim";   // encrypted where the native SQLite can
            drametro.scheduler.SQLiteConnection.DBName = "other";
            // A user_version of 1 on the newly named database shows that the setup scripts ran for
            // it.
            Assert.Equal(1L, Database.ExecuteScalar("PRAGMA user_version;"));
            drametro.scheduler.SQLiteConnection.DBPassword = null;
            drametro.scheduler.SQLiteConnection.DBName = "calendar";   // the scripts don't run again
            // Back on the calendar file, the committed room is there and the rolled-back one is
            // not.
            Assert.Equal("Raum 1", PersistencyBase.Select<Room>(_Room.Guid.Value).DisplayName);
            Assert.Null(PersistencyBase.Select<Room>(discarded));
            S.BeginTransaction();
        }

        [Fact]
        public void Appointment_InsertWithBlockingConflict_ThrowsGermanText_WarningsSave() {
            Save(Appt(_Anna, _Room, _Max, Tuesday, 9, 10));
            // Overlaps the 9-10 appointment by half an hour with the same therapist; it has no
            // room or patient, so only the therapist clash applies.
            var clash = Appt(_Anna, null, null, Tuesday, 9.5, 10.5);
            // A blocking conflict aborts Save with the conflict's German message and leaves the
            // object unsaved, so IsNewObject stays true.
            var e = Assert.Throws<AppointmentConflictException>(() => clash.Save());
            Assert.Equal("Die Therapeutin hat bereits einen anderen Patienten-Termin zu dieser Zeit.", e.Message);
            Assert.True(clash.IsNewObject);

            var late = Save(Appt(_Anna, null, null, Tuesday, 18, 19));    // outside the default work time: a warning
            Assert.False(late.IsNewObject);
            // A non-blocking conflict lets the save go through, and GetAllConflicts lists it
            // afterwards.
            Assert.Equal(new[] { AppointmentConflictType.TherapistWorkTimeMismatch }, late.GetAllConflicts().Select(c => c.Type).ToArray());
            // GetStandaloneConflicts checks an appointment on its own, here one without any
            // resources, and flags a holiday date.
            Assert.Contains(Appt(null, null, null, new DateTime(2030, 12, 25), 9, 10).GetStandaloneConflicts(), c => c.Type == AppointmentConflictType.IsHoliday);
        }

        [Fact]
        public void Appointments_SelectedByDateTimespanPatient_AndTagged() {
            var a1 = Save(Appt(_Anna, _Room, _Max, Tuesday, 9, 10));
            var a2 = Save(Appt(_Anna, null, null, Tuesday, 11, 12, AppointmentType.Note));
            var a3 = Save(Appt(_Anna, _Room, Save(new Patient(_Anna, "Eva", "Graf")), Tuesday.AddDays(1), 9, 10));

            // Both Tuesday appointments come back, the note included; a3 lies on the next day.
            Assert.Equal(new[] { a1, a2 }, Appointment.SelectByDate(Tuesday));
            // The span is given end first and still selects what overlaps Tuesday 10:00 to
            // Wednesday 10:00: the note at 11 and a3 at 9 on Wednesday, but not a1, which ends at
            // 10.
            Assert.Equal(new[] { a2, a3 }, Appointment.SelectByTimespan(Tuesday.AddDays(1).AddHours(10), Tuesday.AddHours(10)));
            Assert.Equal(new[] { a1 }, Appointment.SelectByPatientGuid(_Max.Guid.Value));

            var tag = new Tag(_Anna, "wichtig", "Wichtig");
            a1.AddTag(tag);
            // Adding the same tag twice leaves it on the appointment once.
            a1.AddTag(tag);
            Assert.Equal(new[] { tag }, a1.Tags);
            // The tag was never saved on its own, yet after AddTag it is found by its creator
            // therapist's guid.
            Assert.Equal(new[] { tag }, Tag.SelectByCreatorTherapistGuid(_Anna.Guid.Value));
            a1.RemoveTag(tag);
            Assert.Empty(a1.Tags);
        }

        [Fact]
        public void AppointmentSeries_NumbersPositions_AndHandsOverSeriesStart() {
            var a1 = Save(Appt(_Anna, null, _Max, Tuesday, 9, 10));
            var a2 = Save(Appt(_Anna, null, _Max, Tuesday.AddDays(1), 9, 10));
            var a3 = Appt(_Anna, null, _Max, Tuesday.AddDays(6), 9, 10);
            a3.IsSeriesStart = true;
            Save(a3);
            var a4 = Save(Appt(_Anna, null, _Max, Tuesday.AddDays(7), 9, 10));
            var cancelled = Appt(_Anna, null, _Max, Tuesday.AddDays(8), 9, 10);
            cancelled.AppointmentStatus = AppointmentStatus.Canceled;
            Save(cancelled);

            var series = S.AppointmentSeriesHandler;
            series.CreateAppointmentSeries(new[] { a1 });
            // Numbering restarts at 1 on each series start: a1 (made one by
            // CreateAppointmentSeries) and a3 (IsSeriesStart) each begin a run, a2 and a4 follow
            // as 2, and the cancelled appointment gets 0.
            Assert.Equal(new[] { 1, 2, 1, 2, 0 }, new[] { a1, a2, a3, a4, cancelled }.Select(series.GetSeriesNumber));
            Assert.True(series.GetIsFirstSeriesStart(a1));
            // a2 is the last of its series because a3 starts a new one, but GetNextAppointment
            // still finds a3 across that boundary.
            Assert.Null(series.GetNextAppointmentInSameSeries(a2));
            Assert.Same(a3, series.GetNextAppointment(a2));

            a3.Delete();
            // Deleting a series start hands the start on to the next appointment, a4, as reading
            // it back shows.
            Assert.True(PersistencyBase.Select<Appointment>(a4.Guid.Value, true).IsSeriesStart);
        }

        [Fact]
        public void ConflictRules_ByKindResourceAndStatus() {
            var bob = Save(new Therapist(_UserB, "Bob", "Huber", "Bob") { AllowDoubleOccupancy = true });
            S.LoginUser(CalendarUserRole.Therapist, _UserB);
            // A second patient record for the same person shares Max's NaturalPersonGuid.
            var maxOfBob = Save(new Patient(bob, "Max", "Muster") { NaturalPersonGuid = _Max.NaturalPersonGuid });
            // Joins the types of the conflicts a has with b, in the order returned.
            string Kinds(Appointment a, Appointment b) => string.Join(" ", a.GetConflictsWithOtherAppointment(b).Select(c => c.Type));
            var work = Appt(_Anna, _Room, _Max, Tuesday, 9, 10);

            // A 9:30 overlap with the same therapist, room and patient gives all three busy
            // conflicts, in this order.
            Assert.Equal("TherapistIsBusy RoomIsBusy PatientIsBusy", Kinds(work, Appt(_Anna, _Room, _Max, Tuesday, 9.5, 11)));
            Assert.Equal("PatientIsBusy", Kinds(work, Appt(bob, null, maxOfBob, Tuesday, 9, 10)));  // same person, other record
            Assert.Equal("", Kinds(Appt(bob, null, null, Tuesday, 9, 10), Appt(bob, null, null, Tuesday, 9, 10)));                   // double occupancy allowed
            Assert.Equal("", Kinds(work, Appt(_Anna, _Room, _Max, Tuesday, 10, 11)));                                                 // touching ends
            // A note doesn't conflict with a work appointment of the same resources and time.
            Assert.Equal("", Kinds(work, Appt(_Anna, _Room, _Max, Tuesday, 9, 10, AppointmentType.Note)));
            var cancelled = Appt(_Anna, _Room, _Max, Tuesday, 9, 10);
            cancelled.AppointmentStatus = AppointmentStatus.Cancelled;
            // Nor does a cancelled appointment.
            Assert.Equal("", Kinds(work, cancelled));

            // A room blocker over the whole day, hours 0 to 24, with no therapist or patient.
            var blocker = Appt(null, _Room, null, Tuesday, 0, 24, AppointmentType.Blocker);
            var blocked = work.GetConflictsWithOtherAppointment(blocker).Single();
            Assert.Equal(AppointmentConflictType.RoomIsBlocked, blocked.Type);
            Assert.Equal("Der Raum ist zu dieser Zeit nicht für Termine verfügbar.", blocked.ToString());
            // The same pair gives a different conflict from each side: the work appointment finds
            // the room blocked, the blocker finds it occupied.
            Assert.Equal("Der Raum ist bereits mit einem Patienten-Termin zu dieser Zeit belegt.", blocker.GetConflictsWithOtherAppointment(work).Single().ToString());

            // IsBlocking follows the conflict type: a room work-time mismatch only warns, an
            // all-day conflict blocks.
            Assert.False(new AppointmentConflict(AppointmentConflictType.RoomWorkTimeMismatch, work).IsBlocking);
            Assert.True(new AppointmentConflict(AppointmentConflictType.IsAllDay, work).IsBlocking);
            var busy = new AppointmentConflict(AppointmentConflictType.TherapistIsBusy, work, blocker);
            var allDay = new AppointmentConflict(AppointmentConflictType.IsAllDay, work);
            Assert.Equal(busy.ToString(), new AppointmentConflictException(new[] { busy, new AppointmentConflict(AppointmentConflictType.TherapistIsBusy, blocker, work) }).Message);
            // The exception's message is one conflict's text: with two busy conflicts it is the
            // first one's; with the all-day conflict present it is that one's, although it comes
            // second.
            Assert.Equal(allDay.ToString(), new AppointmentConflictException(new[] { busy, allDay }).Message);
        }

        [Fact]
        public void Permissions_GrantsDecideReadableWritableTherapistsAndPatients() {
            var bob = Save(new Therapist(_UserB, "Bob", "Huber", "Bob"));
            S.LoginUser(CalendarUserRole.Therapist, _UserB);
            var eva = Save(new Patient(bob, "Eva", "Graf"));
            // Bob's user grants _UserA read access to Bob's data.
            Permission.SetPermissionType(bob.Guid.Value, _UserA, PermissionType.Read);
            Reload();                                   // grants are seen from the next transaction on

            S.LoginUser(CalendarUserRole.Admin, _UserA);
            Assert.IsType<AdminTherapistUser>(S.User);
            // With the read grant Bob is readable but not writable for _UserA; Anna is both.
            Assert.Equal(new[] { "Anna", "Bob" }, Therapist.SelectAllReadable().Select(t => t.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Anna" }, Therapist.SelectAllWritable().Select(t => t.Name));
            eva = PersistencyBase.Select<Patient>(eva.Guid.Value);
            Assert.Contains(eva, Patient.SelectAllReadable());
            Assert.Equal("Eva", eva.FirstName);
            // Setting a field of a patient who is only readable throws PermissionException.
            var e = Assert.Throws<PermissionException>(() => eva.FirstName = "Evi");
            Assert.Equal("Du hast nicht die erforderlichen Zugriffsrechte, um die Daten dieses Patienten zu bearbeiten.", e.Message);
            // With _UserA logged in, changing the grant on Bob's data throws.
            Assert.Throws<InvalidOperationException>(() => Permission.SetPermissionType(bob.Guid.Value, _UserA, PermissionType.None));

            S.LoginUser(CalendarUserRole.Sekretär, Guid.NewGuid());
            Assert.IsType<SecretaryUser>(S.User);
            // A secretary with an unknown user guid has no grants, so no therapist is readable.
            Assert.Empty(Therapist.SelectAllReadable());
            Assert.Equal(string.Empty, eva.FirstName);
        }

        [Fact]
        public void PermissionTypes_OrderedByStrength_NoneRemovesGrant() {
            // IsPermissionTypeSubsetOf ranks the types by strength: BlockedTimes lies within Read
            // and ReadOnly within Write, but ReadWrite not within ReadOnly, and nothing within
            // None.
            Assert.True(Permission.IsPermissionTypeSubsetOf(PermissionType.BlockedTimes, PermissionType.Read));
            Assert.True(Permission.IsPermissionTypeSubsetOf(PermissionType.ReadOnly, PermissionType.Write));
            Assert.False(Permission.IsPermissionTypeSubsetOf(PermissionType.ReadWrite, PermissionType.ReadOnly));
            Assert.False(Permission.IsPermissionTypeSubsetOf(PermissionType.BlockedTimes, PermissionType.None));

            var other = Guid.NewGuid();
            // A therapist's own user can't be given a grant on her.
            Assert.Throws<InvalidOperationException>(() => Permission.SetPermissionType(_Anna.Guid.Value, _UserA, PermissionType.Read));
            Permission.SetPermissionType(_Anna.Guid.Value, other, PermissionType.Write);
            Reload();
            // A Write grant reads back as ReadWrite.
            Assert.Equal(PermissionType.ReadWrite, Permission.GetPermissionType(_Anna.Guid.Value, other));
            Permission.SetPermissionType(_Anna.Guid.Value, other, PermissionType.None);
            Reload();
            Assert.Equal(PermissionType.None, Permission.GetPermissionType(_Anna.Guid.Value, other));
            // Setting None deletes the grant, so no Permission rows are left.
            Assert.Empty(PersistencyBase.SelectAll<Permission>());
        }

        [Fact]
        public void WorkTimeModels_ModelInForceAtDate_DefaultOtherwise() {
            var march = Save(new WorkTimeModel(_Anna, _Anna, "ab März", new DateTime(2030, 3, 1)));
            march.SetWorkTimes(new[] { new WorkTime(DayOfWeek.Tuesday, TimeSpan.FromHours(13), TimeSpan.FromHours(17)) });
            var year = Save(new WorkTimeModel(_Anna, _Anna, "2030", new DateTime(2030, 1, 1)));
            year.SetWorkTimes(new[] { new WorkTime(DayOfWeek.Tuesday, TimeSpan.FromHours(9), TimeSpan.FromHours(12)) });
            Reload();                                   // models are seen from the next transaction on

            // The model in force is the one with the latest start on or before the day: for the
            // Tuesday the March model, a month earlier the year model, before both the default
            // model.
            Assert.Equal("ab März", ((WorkTimeModel)_Anna.GetWorkTimeModelByDate(Tuesday)).DisplayName);
            Assert.Equal("2030", ((WorkTimeModel)_Anna.GetWorkTimeModelByDate(Tuesday.AddMonths(-1))).DisplayName);
            Assert.True(_Anna.GetWorkTimeModelByDate(new DateTime(2029, 12, 31)).IsDefaultModel);
            Assert.Equal(2, _Anna.WorkTimeModels.Count);

            // The March model allows Tuesday only 13 to 17, so 9 to 10 is a work-time mismatch.
            Assert.Contains(Appt(_Anna, _Room, null, Tuesday, 9, 10).GetStandaloneConflicts(), c => c.Type == AppointmentConflictType.TherapistWorkTimeMismatch);
            // Four weeks earlier the year model's Tuesday 9 to 12 covers 9 to 10, and no conflict
            // is left.
            Assert.Empty(Appt(_Anna, _Room, null, Tuesday.AddDays(-28), 9, 10).GetStandaloneConflicts());
        }

        [Fact]
        public void WorkTimes_MergeRemoveAndEdges() {
            TimeSpan H(double h) => TimeSpan.FromHours(h);
            WorkTime W(double from, double to) => new WorkTime(DayOfWeek.Monday, H(from), H(to));
            string Text(List<WorkTime> list) => string.Join(" ", list.OrderBy(w => w.StartTime).Select(w => $"{w.StartTime.TotalHours}-{w.EndTime.TotalHours}"));

            var times = new List<WorkTime> { W(8, 10), W(11, 13) };
            // 9-12 overlaps both 8-10 and 11-13, so all three merge into 8-13.
            WorkTime.MergeWorkTime(times, W(9, 12));
            Assert.Equal("8-13", Text(times));
            WorkTime.MergeWorkTime(times, W(13, 14));
            Assert.Equal("8-13 13-14", Text(times));    // touching spans stay apart
            // Removing 12-12.5 splits 8-13 into 8-12 and 12.5-13.
            WorkTime.RemoveWorkTime(times, W(12, 12.5));
            Assert.Equal("8-12 12.5-13 13-14", Text(times));
            WorkTime.RemoveWorkTime(times, W(7, 9));
            WorkTime.RemoveWorkTime(times, W(12.5, 13));
            // Removing 7-9 trims the first span to 9-12, and removing 12.5-13 drops that span
            // entirely.
            Assert.Equal("9-12 13-14", Text(times));

            var model = DefaultWorkTimeModel.Instance;  // Mon-Fri 8-12 and 14-18
            var monday = new DateTime(2030, 3, 11);
            // The end is exclusive: 11.99 lies in 8-12, 12 does not.
            Assert.True(WorkTimeModel.IsWorkTime(model, DayOfWeek.Monday, H(11.99)));
            Assert.False(WorkTimeModel.IsWorkTime(model, DayOfWeek.Monday, H(12)));
            // A span ending exactly at 12 fits; 11 to 15 crosses the gap from 12 to 14, and the
            // Sunday before has no work time.
            Assert.True(WorkTimeModel.IsWorkTime(model, monday.AddHours(8), monday.AddHours(12)));
            Assert.False(WorkTimeModel.IsWorkTime(model, monday.AddHours(11), monday.AddHours(15)));
            Assert.False(WorkTimeModel.IsWorkTime(model, monday.AddDays(-1).AddHours(9), monday.AddDays(-1).AddHours(10)));
        }
    }
}
