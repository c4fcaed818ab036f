/*
 * Integration tests for the desktop scheduler's local cache. The constructor builds a fresh cache
 * in a temporary folder, and each test works through the static global session, commits, and often
 * calls Reconnect to show that the data is read back by a new session. The state is process-wide:
 * the connection, LCSession.CurrentSession, the LCDBMinister collections and AppointmentCopy.Copy.
 * Login replaces the current session with a user built from an in-memory data row and must run
 * before code that reads User. FakeAppointment and FakeStorage feed the conflict check, the copy
 * and the room choice with in-memory scheduler objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Xml;
using drametro.scheduler;
using drametro.scheduler.desktop;
using Xunit;
using Session = DevExpress.Xpo.Session;
using Appointment = DevExpress.XtraScheduler.Appointment;
using AppointmentType = drametro.scheduler.AppointmentType;
using AppointmentStatus = drametro.scheduler.AppointmentStatus;

// The local cache connection and the calendar session are process-wide, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerDesktop.Tests {
    /// <summary>
    /// Each test opens the local cache of a new calendar in a temporary folder, logged in as the admin
    /// therapist Anna, with the therapists Anna and Bert, the room "Raum 1" and Anna's patient Max stored.
    /// </summary>
    public class DesktopDataTests : IDisposable {
        /// <summary>
        /// Day index 2 in the work-time edits refers to this day, and index 6 to
        /// Tuesday.AddDays(4), matching DayOfWeek numbering (Tuesday 2, Saturday 6).
        /// </summary>
        static readonly DateTime Tuesday = new DateTime(2030, 3, 12);   // a work day without holiday
        /// <summary>
        /// A fresh GUID-named folder per test instance keeps cache files from colliding; Dispose
        /// removes it.
        /// </summary>
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "lc-" + Guid.NewGuid().ToString("N"));
        readonly Guid _Calendar = Guid.NewGuid(), _UserAnna = Guid.NewGuid(), _UserBert = Guid.NewGuid();
        readonly LCTherapist _Anna, _Bert;
        readonly LCResource _Room1;
        readonly LCPatient _Max;

        /// <summary>
        /// These shortcuts read the statics on every access, so after Reconnect or Login they
        /// return the new session and user rather than a stale one.
        /// </summary>
        static UnitOfWork GS => LCDBConnection.GlobalSession;
        static XPCollResource Res => LCDBMinister.LCResources;
        static LCCalendarUser User => LCSession.CurrentSession.CalendarUser;
        static TimeSpan H(double hours) => TimeSpan.FromHours(hours);
        static string[] Times(IEnumerable<TimeOfDayInterval> list) => list.Select(t => t.ToString()).ToArray();

        public DesktopDataTests() {
            // The folder must be set before Connect opens the cache.
            drametro.scheduler.SQLiteConnection.DBFolder = _Folder;
            LCDBConnection.Connect(_Calendar);
            Login(CalendarUserRole.Administrator, _UserAnna);
            _Anna = new LCTherapist(GS) { Guid = Guid.NewGuid(), UserGuid = _UserAnna, FirstName = "Anna", LastName = "Berger" };
            _Bert = new LCTherapist(GS) { Guid = Guid.NewGuid(), UserGuid = _UserBert, FirstName = "Bert", LastName = "Huber" };
            // Each stage is committed before the next builds on it: the resources are created for
            // the stored therapists, and the room and patient come last.
            LCDBMinister.CommitChanges();
            LCResource.CreateNewResource(_Anna, GS);
            LCResource.CreateNewResource(_Bert, GS);
            LCDBMinister.CommitChanges();
            _Room1 = Res.CreateNewLCRoomResource("Raum 1");
            // This phone number is matched later by the duplicate check in the patient test.
            _Max = new LCPatient(GS) { CreatorTherapistGuid = _Anna.Guid, LastName = "Muster", FirstName = "Max", Phone = "0664 123" };
            LCDBMinister.CommitChanges();
        }

        public void Dispose() {
            // Delete errors are ignored, so a folder that cannot be removed does not fail the
            // test.
            try { Directory.Delete(_Folder, true); } catch { }
        }

        /// <summary>A new data layer and session over the same cache file.</summary>
        void Reconnect() { LCDBConnection.Connect(_Calendar); }

        /// <summary>
        /// Replaces the process-wide session; every later read of User or UserSetting reflects this
        /// role and user.
        /// </summary>
        static void Login(CalendarUserRole role, Guid user) { LCSession.CurrentSession = new LCSession(CalendarUser(role, user)); }

        /// <summary>The calendar user row as the practice database delivers it (online_calendar + online_calendar_user).</summary>
        static CalendarDRAMETROUser CalendarUser(CalendarUserRole role, Guid user) {
            // The columns are named c0 to c10 from the running count, and the row values below
            // follow the same order of eleven types.
            DataTable t = new DataTable();
            foreach (Type type in new[] { typeof(Guid), typeof(string), typeof(string), typeof(DateTime), typeof(DateTime), typeof(int), typeof(int),
                                          typeof(Guid), typeof(DateTime), typeof(DateTime), typeof(DateTime) })
                t.Columns.Add("c" + t.Columns.Count, type);
            // The values in the role and user columns (positions 6 and 7) select the user; DBNull
            // fills the unset date columns.
            t.Rows.Add(Guid.NewGuid(), "", "Praxis", DateTime.Now, DBNull.Value, 1, (int)role, user, DateTime.Now, DateTime.Now, DBNull.Value);
            DataTableReader reader = t.CreateDataReader();
            // The reader is moved to the single row before the constructor reads it.
            reader.Read();
            return new CalendarDRAMETROUser(reader);
        }

        static LCAppointment Appt(LCResource therapist, LCResource room, DateTime day, double from, double to,
                                  AppointmentType type = AppointmentType.Work, LCPatient patient = null) {
            // The appointment is created in the global session but not committed; each caller
            // commits when needed.
            LCAppointment a = new LCAppointment(GS) { Start = day.AddHours(from), End = day.AddHours(to), AppointmentType = type };
            ResourceIdCollection ids = new ResourceIdCollection();
            // A null therapist or room is left out, so the id list holds one or two resource Oids.
            foreach (LCResource r in new[] { therapist, room }.Where(r => r != null)) ids.Add(r.Oid);
            // The ids are stored in the scheduler's XML form, the same form AppointmentCopy and
            // the series code read back.
            a.ResourceId = new AppointmentResourceIdCollectionXmlPersistenceHelper(ids).ToXml();
            // The patient is linked by Oid as text in PersonenIds.
            if (patient != null) a.PersonenIds = patient.Oid.ToString();
            return a;
        }

        [Fact]
        public void Resources_TherapistsAndRooms_AreFoundByANewSession_WithDefaultRoom() {
            LCResource room2 = Res.CreateNewLCRoomResource("Raum 2");
            Assert.Equal(2, Res.LCRooms.Count);
            Assert.NotEqual(_Room1.Guid, room2.Guid);
            // Gives _Anna a default room, which is checked again after Reconnect.
            _Anna.Resource.DefaultLCResource = room2.Oid;
            LCDBMinister.CommitChanges();

            Reconnect();
            Assert.Equal(new[] { "Berger", "Huber" }, Res.LCTherapistResources.Select(r => r.Name));
            Assert.Equal(new[] { "Raum 1", "Raum 2" }, Res.LCRoomResources.Select(r => r.Name));
            // a bound grid's AddNew hands in no room: refused, the list stays
            Assert.Equal("Es muss ein Raum hinzugefügt werden.", Assert.Throws<Exception>(() => Res.LCRoomResources.AddNew()).Message);
            // A bound grid's AddNew without a room throws, and the room list keeps its two
            // entries.
            Assert.Equal(2, Res.LCRoomResources.Count);
            LCTherapist anna = Res.GetLCTherapist(_Anna.Guid);
            Assert.Equal("Anna", anna.FirstName);
            Assert.Equal("Raum 2", Res.GetDefaultLCResource(anna.Resource.Oid).Name);
            // _Bert has no default room, so the lookup returns null.
            Assert.Null(Res.GetDefaultLCResource(Res.GetLCTherapistResource(_Bert.Oid).Oid));
            // A therapist's resource cannot be deleted, while a room's can.
            Assert.False(anna.Resource.IsDeletable);
            Assert.True(Res.GetLCRoom(room2.Guid).Resource.IsDeletable);
        }

        [Fact]
        public void WorkTimes_DefaultUntilATimeTable_WhoseEditedDaysAreStored() {
            LCResource anna = _Anna.Resource;
            // Without a timetable, defaults apply: two blocks on a work day and none on Saturday.
            Assert.Equal(new[] { "08:00 - 12:00", "14:00 - 18:00" }, Times(anna.WorkTimes(Tuesday)));
            Assert.Empty(anna.WorkTimes(Tuesday.AddDays(4)));
            LCTimeTable table = anna.AddTimeTable(Tuesday.AddDays(-1));
            // A second timetable on the same date, even hours later, throws, so timetables are
            // told apart by date.
            Assert.Equal("Für dieses Datum ist bereits ein Stundenplan vorhanden.",
                         Assert.Throws<InvalidOperationException>(() => anna.AddTimeTable(Tuesday.AddDays(-1).AddHours(8))).Message);
            table.AddDefaultWorkTime();

            EditableWorkTimes edit = new EditableWorkTimes(table);
            Assert.False(edit.IsDirty);
            // Adding 11–15 merges 08–12 and 14–18 into one 08–18 block; removing 12–13 then splits
            // it into 08–12 and 13–18, as the check after Reconnect expects.
            edit.AddWorkTime(2, new TimeOfDayInterval(H(11), H(15)));     // joins both Tuesday blocks
            edit.RemoveWorkTime(2, new TimeOfDayInterval(H(12), H(13)));
            edit.AddWorkTime(6, new TimeOfDayInterval(H(9), H(12)));
            // 11–13 only overlaps Saturday's 09–12, yet counts as work time, so partial overlap is
            // enough; day 7 has no work time.
            Assert.True(edit.IsWorkTime(6, new TimeOfDayInterval(H(11), H(13))));
            Assert.False(edit.IsWorkTime(7, new TimeOfDayInterval(H(11), H(13))));
            // Accept writes the edits into the timetable; the commit then stores them.
            edit.Accept();
            LCDBMinister.CommitChanges();

            Reconnect();
            anna = Res.GetLCTherapistResource(_Anna.Oid);
            Assert.Equal(new[] { "08:00 - 12:00", "13:00 - 18:00" }, Times(anna.WorkTimes(Tuesday)));
            Assert.Equal(new[] { "09:00 - 12:00" }, Times(anna.WorkTimes(Tuesday.AddDays(4))));
            // A week before the timetable starts, the default times still apply.
            Assert.Equal(new[] { "08:00 - 12:00", "14:00 - 18:00" }, Times(anna.WorkTimes(Tuesday.AddDays(-7))));
            // 12:30–13:30 overlaps the 13:00 block, while 12:00–13:00 lies exactly in the gap;
            // touching ends do not count as overlap.
            Assert.True(anna.IsWorkTime(new TimeInterval(Tuesday.AddHours(12.5), Tuesday.AddHours(13.5))));
            Assert.False(anna.IsWorkTime(new TimeInterval(Tuesday.AddHours(12), Tuesday.AddHours(13))));
        }

        [Fact]
        public void Permissions_MatrixSavesAndUndoes_AndResourceRightsFollow() {
            // Before any grant, the admin cannot write _Bert's resource, and her permission on him
            // is BlockedTimes.
            Assert.False(_Bert.Resource.IsWritableByCurrentUser);
            Assert.Equal(PermissionType.BlockedTimes, User.GetPermissionType(_Bert.Guid));
            // After the resource list is replaced with _Anna's alone, TherapistOid must still
            // point to _Bert.
            LCAppointment bertsOwn = Appt(_Bert.Resource, _Room1, Tuesday, 9, 10);   // Anna may not move it to herself
            ResourceIdCollection annaOnly = new ResourceIdCollection();
            annaOnly.Add(_Anna.Resource.Oid);
            bertsOwn.ResourceId = new AppointmentResourceIdCollectionXmlPersistenceHelper(annaOnly).ToXml();
            Assert.Equal(_Bert.Oid, bertsOwn.TherapistOid);

            Login(CalendarUserRole.Therapist, _UserBert);
            LCPermissionMatrix matrix = User.PermissionMatrix;
            // Logged in as _Bert, the matrix has exactly one row, the one for _Anna.
            LCPermissionMatrixItem item = Assert.Single(matrix);
            Assert.Equal(_UserAnna, item.GrantedToUserGuid);
            // Setting ReadWrite also sets ReadOnly and marks the matrix changed; Undo clears both
            // flags and the change mark.
            item.ReadWrite = true;
            Assert.True(item.ReadOnly && matrix.IsChanged);
            matrix.Undo();
            Assert.False(item.ReadOnly || item.ReadWrite || matrix.IsChanged);
            item.ReadWrite = true;
            // Save stores the grant and clears IsChanged; the check after Reconnect shows it
            // persisted.
            matrix.Save();
            Assert.False(matrix.IsChanged);

            Reconnect();
            Login(CalendarUserRole.Administrator, _UserAnna);
            Assert.True(Res.GetLCTherapistResource(_Bert.Oid).IsWritableByCurrentUser);
            // After the grant, both therapists grant _Anna Write, listed with her own Guid first.
            Assert.Equal(new[] { _Anna.Guid, _Bert.Guid }, User.GetGrantingTherapistGuids(PermissionType.Write));

            Login(CalendarUserRole.Therapist, _UserBert);
            item = Assert.Single(User.PermissionMatrix);
            Assert.True(item.ReadWrite);
            item.ReadOnly = false;                       // without reading no writing
            Assert.False(item.ReadWrite);
            // Saving the row alone stores the revoked right, which bert.GetPermissionType then
            // reports as None.
            item.Save();
            LCTherapist bert = Res.GetLCTherapist(_Bert.Guid);
            Assert.Equal(PermissionType.None, bert.GetPermissionType(_UserAnna));
            // A therapist cannot lower his own right: setting None for himself leaves ReadWrite.
            bert.SetPermissionType(_UserBert, PermissionType.None);
            Assert.Equal(PermissionType.ReadWrite, bert.GetPermissionType(_UserBert));

            // A secretary gets an empty matrix, and asking whether a permission is granted throws.
            Login(CalendarUserRole.Secretary, Guid.NewGuid());
            Assert.True(User.PermissionMatrix.IsEmpty);
            Assert.Throws<InvalidOperationException>(() => User.IsPermissionTypeGranted(Guid.NewGuid(), PermissionType.Read));
            // A guest-role user is refused when the session's calendar user is read.
            Assert.Throws<InvalidOperationException>(() => new LCSession(CalendarUser(CalendarUserRole.Guest, Guid.NewGuid())).CalendarUser);
        }

        [Fact]
        public void Appointments_KeepResourcesAndPatients_AndCopy() {
            LCAppointment a = Appt(_Anna.Resource, _Room1, Tuesday, 9, 10, patient: _Max);
            LCDBMinister.CommitChanges();
            // Committing assigns a non-empty Guid, which is used to find the appointment after
            // Reconnect.
            Assert.NotEqual(Guid.Empty, a.Guid);

            Reconnect();
            LCAppointment b = GS.FindObject<LCAppointment>(new BinaryOperator("Guid", a.Guid));
            Assert.Equal("Berger", b.Therapist.Name);
            Assert.Equal("Raum 1", b.Room.Name);
            // FullName puts the last name in capitals before the first name.
            Assert.Equal("MUSTER Max", b.FullName);
            Assert.Equal(new[] { _Max.NaturalPersonGuid }, b.NaturalPersonGuids);
            Assert.Equal(a.ResourceId, b.ResourceId);

            // This appointment carries the same resource ids and PersonenIds custom field the
            // stored one has, which is what AppointmentCopy reads from.
            FakeAppointment shown = new FakeAppointment { LabelKey = AppointmentType.Work, StatusKey = AppointmentStatus.Scheduled, Start = b.Start, End = b.End };
            foreach (int oid in b.ResourceOids) shown.ResourceIds.Add(oid);
            shown.CustomFields["PersonenIds"] = b.PersonenIds;
            AppointmentCopy.Copy = new AppointmentCopy(shown);
            Assert.Equal(b.TherapistOid, AppointmentCopy.Copy.TherapistOid);
            Assert.Equal(b.RoomOid, AppointmentCopy.Copy.RoomOid);
            Assert.Equal(b.ResourceOids, AppointmentCopy.Copy.ResourceOids);
            Assert.Equal(_Max.NaturalPersonGuid, AppointmentCopy.Copy.NaturalPersonGuid);
            // The 9–10 appointment gives a Duration of 60.
            Assert.Equal(60, AppointmentCopy.Copy.Duration);
            Assert.True(AppointmentCopy.Empty.IsEmpty);
        }

        [Fact]
        public void Series_OrderPreviousNext_AndResortOnStartChange() {
            LCResource anna = _Anna.Resource;
            // IsStart opens a series, so the first three appointments form one series and the
            // fourth starts another.
            Appt(anna, null, Tuesday.AddDays(-7), 9, 10, patient: _Max).IsStart = true;
            Appt(anna, null, Tuesday, 9, 10, patient: _Max);
            Appt(anna, null, Tuesday.AddDays(7), 9, 10, patient: _Max);
            Appt(anna, null, Tuesday.AddDays(14), 9, 10, patient: _Max).IsStart = true;
            LCDBMinister.CommitChanges();

            Reconnect();
            List<LCAppointment> all = new XPCollection<LCAppointment>(GS).OrderBy(x => x.Start).ToList();
            // The order numbers restart at the second IsStart: 1, 2, 3, then 1.
            Assert.Equal(new[] { 1, 2, 3, 1 }, all.Select(x => x.GetOrder()));
            // Location holds the order number as text.
            Assert.Equal("3", all[2].Location);
            Assert.Same(all[1], all[2].GetPrevious());
            // The last in a series has no next one, even though a later appointment exists, and a
            // new series start has no previous one.
            Assert.Null(all[2].GetNext());
            Assert.Null(all[3].GetPrevious());
            AppointmentSeries series = all[0].GetAppointmentSeries();
            Assert.Equal(all.Take(3), series);

            // A cancelled appointment drops out of the numbering (order 0), and the following one
            // moves up to 2.
            all[1].IsCancelled = true;
            Assert.Equal(0, all[1].GetOrder());
            Assert.Equal(2, all[2].GetOrder());
            // Moving this start to before the first one re-sorts the series, so it becomes
            // series[0] and series.Start follows it.
            all[2].Start = Tuesday.AddDays(-10);
            Assert.Same(all[2], series[0]);
            Assert.Equal(Tuesday.AddDays(-10), series.Start);
        }

        [Fact]
        public void Check_BusyClosedHolidayOutOfWorkTime_AndPartnerRoomChoice() {
            LCResource anna = _Anna.Resource, bert = _Bert.Resource;
            // A second room, so that one room can be busy or closed while the other is free.
            LCResource room2 = Res.CreateNewLCRoomResource("Raum 2");
            LCAppointment busy = Appt(anna, _Room1, Tuesday, 9, 10, patient: _Max);
            // This cancelled appointment in room2 at 9–10 must not make the room busy.
            LCAppointment cancelled = Appt(null, room2, Tuesday, 9, 10);
            cancelled.AppointmentStatus = AppointmentStatus.Cancelled;
            LCAppointment closed = Appt(null, room2, Tuesday, 14, 16, AppointmentType.Blocker);
            LCDBMinister.CommitChanges();
            // The storage only wraps these three saved appointments; the check reaches each
            // LCAppointment through GetSourceObject.
            FakeStorage storage = new FakeStorage(busy, cancelled, closed);
            // A missing therapist or room is passed as -1.
            AppointmentCheckResults Check(DateTime day, double from, double to, LCResource th, LCResource room, Guid? person = null,
                                          AppointmentType type = AppointmentType.Work)
                => AppointmentCheckPoint.TK.CheckThis(new AppointmentCheckInterval(storage, day.AddHours(from), day.AddHours(to)), type,
                                                     AppointmentCheckType.New, th?.FK_LCResourceObj ?? -1, room?.FK_LCResourceObj ?? -1, person);

            // 9:30–10:30 overlaps the busy appointment, so therapist, room and patient are all
            // busy at once.
            Assert.Equal(AppointmentCheckResults.TherapistBusy | AppointmentCheckResults.RoomBusy | AppointmentCheckResults.PatientBusy,
                         Check(Tuesday, 9.5, 10.5, anna, _Room1, _Max.NaturalPersonGuid));
            // Same hour, but the only room2 appointment is cancelled, so the result is OK.
            Assert.Equal(AppointmentCheckResults.OK, Check(Tuesday, 9, 10, bert, room2, Guid.NewGuid()));
            // 15–16 lies inside the 14–16 blocker in room2.
            Assert.Equal(AppointmentCheckResults.RoomIsClosed, Check(Tuesday, 15, 16, bert, room2));
            // 07–08 lies before the default 08:00 start, so it is outside both schedules.
            Assert.Equal(AppointmentCheckResults.OutOfTherapistSchedule | AppointmentCheckResults.OutOfRoomSchedule, Check(Tuesday, 7, 8, bert, room2));
            // On the holiday, the only flag returned is IsFeastDay.
            Assert.Equal(AppointmentCheckResults.IsFeastDay, Check(new DateTime(2030, 12, 25), 9, 10, bert, room2));
            // A Blocker without a room is still refused while the therapist is busy.
            Assert.Equal(AppointmentCheckResults.TherapistBusy, Check(Tuesday, 9, 10, anna, null, type: AppointmentType.Blocker));

            FakeAppointment wanted = new FakeAppointment { StatusKey = AppointmentStatus.Scheduled, Start = Tuesday.AddHours(9), End = Tuesday.AddHours(10) };
            AppointmentCheckInfo info = new AppointmentCheckInfo(AppointmentCheckResults.TherapistBusy | AppointmentCheckResults.OutOfTherapistSchedule, wanted);
            // The first two messages follow the order of the two flags.
            Assert.Equal(new[] { "Therapeut nicht verfügbar", "Außerhalb der Arbeitszeit" }, info.Take(2));
            // TherapistBusy makes the combination invalid, while OutOfRoomSchedule alone is only a
            // warning.
            Assert.Equal(ValidationSeverity.InValid, info.Severity);
            Assert.Equal(ValidationSeverity.Warning, AppointmentCheckInfo.GetSeverity(AppointmentCheckResults.OutOfRoomSchedule));
            Assert.Equal(ValidationSeverity.InValid, new AppointmentCheckInfo(AppointmentCheckResults.AllDayNotAllowed, wanted).Severity);

            // With _Room1 as _Bert's default, 9–10 finds it busy, so no default is offered, and
            // room2 is suggested because its only appointment then is cancelled.
            bert.DefaultLCResource = _Room1.Oid;
            DefaultOrAvailableResource choice = new DefaultOrAvailableResource(bert, wanted, storage);
            Assert.Null(choice.DefaultResource);
            Assert.Same(room2, choice.SecondResource);
            wanted.Start = Tuesday.AddHours(11);
            wanted.End = Tuesday.AddHours(12);
            // At 11–12, _Room1 is free, so the default room is offered.
            Assert.Same(_Room1, new DefaultOrAvailableResource(bert, wanted, storage).DefaultResource);
        }

        [Fact]
        public void Patients_ValidatedAndDuplicatesFound_CopiedPerTherapist_InTheirViews() {
            // A separate plain Session keeps this invalid patient out of the global session's
            // commits.
            LCPatient wrong = new LCPatient(new Session()) { CreatorTherapistGuid = _Anna.Guid, LastName = "Muster2" };
            Assert.False(wrong.IsValid);
            // Both errors are joined with NewLine, the missing first name first.
            Assert.Equal("Der Vorname darf nicht leer sein." + Environment.NewLine + "Der Familienname darf keine Zahlen oder Sonderzeichen enthalten.",
                         wrong.ErrorInformation);

            // _Bert grants _Anna Write and _Anna grants _Bert Read before the copy is made.
            _Bert.SetPermissionType(_UserAnna, PermissionType.Write);
            _Anna.SetPermissionType(_UserBert, PermissionType.Read);
            // The copy for _Bert is a new patient object that shares _Max's NaturalPersonGuid.
            LCPatient maxOfBert = _Max.GetThisPatientForTherapist(_Bert.Guid);
            LCDBMinister.CommitChanges();
            Assert.NotSame(_Max, maxOfBert);
            Assert.Equal(_Max.NaturalPersonGuid, maxOfBert.NaturalPersonGuid);
            // A view for a given therapist holds only that therapist's patients; the view without
            // an argument holds only the logged-in _Anna's.
            Assert.Equal(new[] { _Bert.Guid }, LCPatientView.NewDataView(_Bert.Guid).Cast<DataViewRecord>().Select(r => (Guid)r["CreatorTherapistGuid"]));
            Assert.Equal(new[] { _Anna.Guid }, LCPatientView.NewDataView().Cast<DataViewRecord>().Select(r => (Guid)r["CreatorTherapistGuid"]));

            LCPatientValidator v = new LCPatientValidator(_Anna.Guid);
            int created = 0;
            v.NewPatientCreated += e => created = e.Oid;
            v.LastName = "Muster";
            v.FirstName = "Max";
            Assert.True(v.PatientExists);
            // The same name as _Max counts as existing, and creating it throws.
            Assert.Equal("Invalide Daten!", Assert.Throws<PatientValidatorException>(() => v.CreatePatient()).Message);
            v.FirstName = "Moritz";
            Assert.False(v.PatientExists);
            v.Phone = "0664 123";                        // another name, but Max's phone
            // A phone match alone is enough to find a duplicate.
            Assert.True(v.PatientExists);
            v.Phone = "";
            // With the phone cleared, nothing matches and creation succeeds, reporting the new Oid
            // through NewPatientCreated.
            v.CreatePatient();

            Reconnect();
            LCPatient moritz = GS.GetObjectByKey<LCPatient>(created);
            Assert.Equal("MUSTER Moritz", moritz.Name);
            Assert.Equal(_Anna.Guid, moritz.CreatorTherapistGuid);
            Assert.NotEqual(Guid.Empty, moritz.NaturalPersonGuid);
        }

        [Fact]
        public void Search_CriteriaFindAppointments_DescribedInGerman_DaysWithAppointments() {
            LCAppointment a = Appt(_Anna.Resource, _Room1, Tuesday, 9, 10, patient: _Max);
            a.Subject = "Massage";
            LCAppointment b = Appt(_Anna.Resource, null, Tuesday.AddDays(2), 9, 10);
            b.Subject = "Besprechung";
            LCDBMinister.CommitChanges();
            // The filter is applied to the loaded collection in memory.
            int[] Found(FilterGenerator f) => new XPCollection<LCAppointment>(GS) { Filter = f.FilterCriteria }.Select(x => x.Oid).ToArray();   // filtered in memory, as the grid does

            // The single-letter name yields no criteria, and with no criteria nothing is found
            // rather than everything.
            FilterGenerator filter = new FilterGenerator { Name = "m" };
            Assert.False(filter.HasCriteria);
            Assert.Empty(Found(filter));
            // Lower-case beginnings of the first and last name, separated by a double space, still
            // find the _Max appointment within the date range and therapist.
            filter.Name = "max  mus";
            filter.DateStart = Tuesday;
            filter.DateEnd = Tuesday.AddDays(2);
            filter.TherapistOid = _Anna.Oid;
            Assert.Equal(new[] { a.Oid }, Found(filter));
            filter.Name = null;
            // The subject match ignores case and finds "SPRECH" inside "Besprechung".
            filter.Subject = "SPRECH";
            Assert.Equal(new[] { b.Oid }, Found(filter));
            // ToString describes the criteria in German, naming the therapist by last name.
            Assert.Equal("Alle Termine ab dem " + Tuesday.ToShortDateString() + " bis zum " + Tuesday.AddDays(2).ToShortDateString()
                         + " und mit 'SPRECH' im Betreff bei Berger", filter.ToString());

            // Within this range only the day of appointment b counts; the day between the two
            // appointments does not.
            XPDataViewAppointmentDays days = new XPDataViewAppointmentDays { StartDate = Tuesday.AddDays(-1), EndDate = Tuesday.AddDays(5) };
            Assert.True(days.Contains(Tuesday.AddDays(2)));
            Assert.False(days.Contains(Tuesday.AddDays(1)));
        }

        [Fact]
        public void UserSettings_AndResourceOrderAndVisibility_AreKeptPerUser() {
            // The room is deactivated, but it still appears in the ordered and visible resource
            // lists checked below.
            _Room1.Aktiv = false;
            LCDBMinister.CommitChanges();
            LCUserSetting setting = LCSession.CurrentSession.UserSetting;
            string changed = null;
            setting.PropertyChanged += (s, e) => changed = e.PropertyName;
            // Each setting raises PropertyChanged with its own name.
            setting.ThemeName = "Office 2019";
            Assert.Equal("ThemeName", changed);
            setting.SplitterPositionAppmtList = 300;
            XPCollLCResourceSetting order = LCDBMinister.CollLCResourceSetting;
            order.ResourceSetting(_Bert.Resource.Oid).Visible = false;
            LCDBMinister.CommitChanges();

            Reconnect();
            Login(CalendarUserRole.Administrator, _UserAnna);
            setting = LCSession.CurrentSession.UserSetting;
            Assert.Equal(300, setting.SplitterPositionAppmtList);
            // SplitterPositionXO was never set, so 260 is what a new user's setting holds.
            Assert.Equal(260, setting.SplitterPositionXO);
            Assert.Equal("Office 2019", setting.ThemeName);
            order = LCDBMinister.CollLCResourceSetting;
            // The room is expected at position 0, even though it was created after both
            // therapists.
            Assert.Equal(new[] { "Raum 1:0", "Berger:1", "Huber:2" }, order.Select(s => s.Resource.Name + ":" + s.Order));
            // _Bert's hidden resource is left out of the visible list, and the therapist list
            // leaves out rooms.
            Assert.Equal(new[] { "Raum 1", "Berger" }, order.VisibleResourceSetting.Select(s => s.Resource.Name));
            Assert.Equal(new[] { "Berger", "Huber" }, order.TherapistsResourceSetting.Select(s => s.Resource.Name));
        }
    }

    /// <summary>An appointment of the scheduler storage standing for an LCAppointment.</summary>
    class FakeAppointment : Appointment {
        /// <summary>
        /// Only the members the copy and check code use carry values; the label and status are
        /// plain keys.
        /// </summary>
        public object LabelKey { get; set; }
        public object StatusKey { get; set; }
        public bool IsDisposed => false;
        public void Delete() { }
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Setting Duration moves End and keeps Start.
        /// </summary>
        public TimeSpan Duration { get => End - Start; set => End = Start + value; }
        public bool AllDay { get; set; }
        public bool SameDay => Start.Date == End.Date;
        /// <summary>
        /// ResourceId reports the first id in ResourceIds, and setting it is ignored.
        /// </summary>
        public object ResourceId { get => ResourceIds.FirstOrDefault(); set { } }
        public ResourceIdCollection ResourceIds { get; } = new ResourceIdCollection();
        public CustomFieldCollection CustomFields { get; } = new CustomFieldCollection();
        /// <summary>
        /// The LCAppointment this object was built from; GetSourceObject returns it, so the check
        /// code can read the stored appointment's resources and patient.
        /// </summary>
        public LCAppointment Source;
        public object GetSourceObject(ISchedulerStorageBase storage) => Source;
    }

    /// <summary>A scheduler storage holding the given appointments.</summary>
    class FakeStorage : ISchedulerStorageBase {
        readonly List<FakeAppointment> _Items;
        /// <summary>
        /// Each wrapper copies only Start and End and keeps the source appointment.
        /// </summary>
        public FakeStorage(params LCAppointment[] appointments) {
            _Items = appointments.Select(a => new FakeAppointment { Start = a.Start, End = a.End, Source = a }).ToList();
        }
        /// <summary>
        /// No resource storage is provided; Resources is null.
        /// </summary>
        public IResourceStorageBase Resources => null;
        public AppointmentBaseCollection GetAppointments(DateTime start, DateTime end) {
            AppointmentBaseCollection result = new AppointmentBaseCollection();
            // The overlap test is half-open: a 9–10 appointment is not returned for a 10–11 query.
            foreach (FakeAppointment a in _Items.Where(a => a.Start < end && start < a.End)) result.Add(a);
            return result;
        }
    }
}
