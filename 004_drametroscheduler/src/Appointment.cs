/*
 * Models an appointment that links an optional therapist, room and patient to a time span, with
 * every setter guarded by a write-permission check taken from the assigned therapist. Related
 * therapist, room, patient and tag records are looked up by GUID on each access. Conflict
 * detection has two layers. GetStandaloneConflicts judges one appointment against work-time
 * models, holidays and the all-day flag. GetConflictsWithOtherAppointment judges one overlapping
 * pair, and the other conflict methods combine these over stored or supplied appointments.
 * BeforeInsert rejects blocking conflicts, and insert and delete pass the series-start flag on to
 * the next appointment when needed.
 */
using drametro.helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace drametro.scheduler {
    public class Appointment : DbAppointment, IPrintableAppointment {
        /// <summary>
        /// Region handed to DateTimeHelper.GetSpecialDaysOfYear for the holiday check; as a public
        /// static field, changing it affects every appointment.
        /// </summary>
        public static RegionInfo RegionInfo = new RegionInfo("AT");

        /// <summary>
        /// Defaults go through the overridden setters, whose permission checks pass because
        /// IsPermissionTypeGrantedToCurrentUser grants everything on a new object. The type is set
        /// to Work first, so the status and series-start setters keep the values given.
        /// </summary>
        public Appointment() : base() {
            AppointmentType = AppointmentType.Work;
            AppointmentStatus = AppointmentStatus.Scheduled;
            AllDay = false;
            IsSeriesStart = false;
        }

        public Appointment(DateTime startDate, DateTime endDate) : this() {
            StartDate = startDate;
            EndDate = endDate;
        }

        public Appointment(Guid? therapistGuid, Guid? roomGuid, Guid? patientGuid, DateTime startDate, DateTime endDate) : this(startDate, endDate) {
            TherapistGuid = therapistGuid;
            RoomGuid = roomGuid;
            PatientGuid = patientGuid;
        }

        public Appointment(Therapist therapist, Room room, Patient patient, DateTime startDate, DateTime endDate) : this(startDate, endDate) {
            // A null therapist, room or patient is allowed and leaves that GUID null; a non-null
            // one must already be saved, checked before any GUID is assigned.
            if (therapist?.IsNewObject == true || room?.IsNewObject == true || patient?.IsNewObject == true) throw new InvalidOperationException("The therapist, room or patient object hasn't been saved yet.");
            TherapistGuid = therapist?.Guid;
            RoomGuid = room?.Guid;
            PatientGuid = patient?.Guid;
        }

        /// <summary>
        /// Only scheduled, non-note appointments take part in overlap and work-time checks.
        /// </summary>
        private bool CanConflict => AppointmentStatus == AppointmentStatus.Scheduled && AppointmentType != AppointmentType.Note;

        public bool IsVisibleByCurrentUser => AppointmentType != AppointmentType.Note || IsReadableByCurrentUser;

        public bool IsReadableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadOnly);

        public bool IsWritableByCurrentUser => IsPermissionTypeGrantedToCurrentUser(PermissionType.ReadWrite);

        /// <summary>
        /// Each access runs a fresh select by GUID; nothing is cached, so conflict loops repeat
        /// these lookups.
        /// </summary>
        public Therapist Therapist => TherapistGuid.HasValue ? RevisionBase.Select<Therapist>(TherapistGuid.Value, false) : null;

        public string TherapistName => Therapist?.Name ?? string.Empty;

        public Room Room => RoomGuid.HasValue ? RevisionBase.Select<Room>(RoomGuid.Value, false) : null;

        public string RoomName => Room?.Name ?? string.Empty;

        public Patient Patient => PatientGuid.HasValue ? RevisionBase.Select<Patient>(PatientGuid.Value, false) : null;

        public string PatientName => Patient?.Name ?? string.Empty;

        public TimeSpan Duration => EndDate - StartDate;

        /// <summary>
        /// An end exactly at midnight is shown as 24:00 of the previous day. Example: start 09:00
        /// on day D, end 00:00 on day D+1, so fullDay is true, endDate moves back to D, both dates
        /// match, and the result is "D, 09:00 - 24:00". All-day spans print only dates, so D 00:00
        /// to D+3 00:00 reads "D - D+2".
        /// </summary>
        public string DurationString {
            get {
                var fullDay = (EndTime.TotalSeconds == 0);
                var endDate = EndDate.AddDays(fullDay ? -1 : 0);
                var startDateString = StartDate.ToString("dd.MM.yyyy");
                var startTimeString = StartDate.ToString("HH:mm");
                var endDateString = endDate.ToString("dd.MM.yyyy");
                var endTimeString = fullDay ? "24:00" : endDate.ToString("HH:mm");

                if (StartDate.Date == endDate.Date) {
                    return AllDay ? startDateString : $"{startDateString}, {startTimeString} - {endTimeString}";
                } else {
                    return AllDay ? $"{startDateString} - {endDateString}" : $"{startDateString}, {startTimeString} - {endDateString}, {endTimeString}";
                }
            }
        }

        /// <summary>
        /// Unsaved appointments get an empty list without a query; saved ones are queried by
        /// Guid.Value on every access.
        /// </summary>
        public List<Tag> Tags => IsNewObject ? new List<Tag>() : Tag.SelectByAppointmentGuid(Guid.Value);

        public override Guid? TherapistGuid {
            get {
                return base.TherapistGuid;
            }
            set {
                // Changing the therapist needs write permission twice: first for the current
                // therapist, then for the new one once its GUID is stored. If the second check
                // fails, the old GUID is restored before a PermissionException naming the new
                // therapist is thrown. An unchanged value skips the second check.
                CheckIsWritableByCurrentUser();
                if (TherapistGuid != value) {
                    var old = TherapistGuid;
                    base.TherapistGuid = value;
                    try {
                        CheckIsWritableByCurrentUser();
                    } catch (PermissionException) {
                        base.TherapistGuid = old;
                        throw new PermissionException(Therapist.Select<Therapist>(value.Value, false), PermissionType.ReadWrite);
                    }
                }
            }
        }

        public override Guid? RoomGuid {
            get {
                return base.RoomGuid;
            }
            set {
                // Unlike TherapistGuid, the remaining setters need only one check, because
                // permission depends on the therapist alone.
                CheckIsWritableByCurrentUser();
                base.RoomGuid = value;
            }
        }

        public override Guid? PatientGuid {
            get {
                return base.PatientGuid;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.PatientGuid = value;
            }
        }

        public override DateTime StartDate {
            get {
                return base.StartDate;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.StartDate = value;
            }
        }


        public TimeSpan StartTime => StartDate.TimeOfDay;

        public override DateTime EndDate {
            get {
                return base.EndDate;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.EndDate = value;
            }
        }

        public TimeSpan EndTime => EndDate.TimeOfDay;

        public override AppointmentType AppointmentType {
            get {
                return base.AppointmentType;
            }
            set {
                CheckIsWritableByCurrentUser();
                // Only Work appointments keep a status or series start. Switching away resets both
                // while the old type is still stored, so those setters accept the reset values.
                if (value != AppointmentType.Work) {
                    AppointmentStatus = AppointmentStatus.Scheduled;
                    IsSeriesStart = false;
                }
                base.AppointmentType = value;
            }
        }

        public override AppointmentStatus AppointmentStatus {
            get {
                return base.AppointmentStatus;
            }
            set {
                CheckIsWritableByCurrentUser();
                // Non-Work appointments are forced to Scheduled whatever is passed, so a Blocker
                // or Note can't be cancelled here.
                if (AppointmentType != AppointmentType.Work) {
                    value = AppointmentStatus.Scheduled;
                }
                base.AppointmentStatus = value;
            }
        }

        public override bool AllDay {
            get {
                return base.AllDay;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.AllDay = value;
            }
        }

        public override bool IsSeriesStart {
            get {
                return base.IsSeriesStart;
            }
            set {
                CheckIsWritableByCurrentUser();
                if (AppointmentType != AppointmentType.Work) {
                    value = false;
                }
                base.IsSeriesStart = value;
            }
        }

        public override string Description {
            get {
                // Readers without read permission on the therapist get an empty string.
                return IsReadableByCurrentUser ? base.Description : string.Empty;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.Description = value;
            }
        }

        public override string RecurrenceInfo {
            get {
                return base.RecurrenceInfo;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.RecurrenceInfo = value;
            }
        }

        public override string ReminderInfo {
            get {
                return base.ReminderInfo;
            }
            set {
                CheckIsWritableByCurrentUser();
                base.ReminderInfo = value;
            }
        }

        #region IPrintableAppointment

        IPrintablePatient IPrintableAppointment.Patient => Patient;

        int IPrintableAppointment.GetOrder() => 0;

        #endregion

        /// <summary>
        /// Granted for None, for unsaved appointments and for appointments without a therapist;
        /// otherwise the assigned therapist decides.
        /// </summary>
        private bool IsPermissionTypeGrantedToCurrentUser(PermissionType permissionType) {
            if (permissionType == PermissionType.None) {
                return true;
            } else if (IsNewObject) {
                return true;
            } else if (!TherapistGuid.HasValue) {
                return true;
            } else {
                return Therapist.IsPermissionTypeGrantedToCurrentUser(permissionType);
            }
        }

        private bool SetNextAppointmentAsSeriesStart() {
            // Marks the series' next appointment, as given by the session's series handler, as
            // series start and saves it at once; returns false when there is none.
            var nextAppointment = Session.CurrentSession.AppointmentSeriesHandler.GetNextAppointment(this);
            if (nextAppointment != null) {
                nextAppointment.IsSeriesStart = true;
                nextAppointment.Save();
                return true;
            } else {
                return false;
            }
        }

        public void CheckIsReadableByCurrentUser() {
            if (!IsReadableByCurrentUser) {
                throw new PermissionException(this, PermissionType.ReadOnly);
            }
        }

        public void CheckIsWritableByCurrentUser() {
            if (!IsWritableByCurrentUser) {
                throw new PermissionException(this, PermissionType.ReadWrite);
            }
        }

        /// <summary>
        /// Compares each pair at most once. Multi-day appointments are checked against earlier
        /// multi-day ones. Single-day ones are checked against earlier ones on the same start date
        /// and against all multi-day ones, since that list is complete after the second loop.
        /// Example: A multi-day, then B and C on one day: B checks A; C checks B and A. The
        /// sequence is enumerated three times, so it must yield the same items each pass.
        /// </summary>
        public static List<AppointmentConflict> GetAllConflictsForAppointments(IEnumerable<Appointment> allAppointments) {
            var allConflicts = new List<AppointmentConflict>();

            foreach (var appointment in allAppointments) {
                allConflicts.AddRange(appointment.GetStandaloneConflicts());
            }
            var multiDayAppointments = new List<Appointment>();
            foreach (var appointment in allAppointments) {
                if (appointment.StartDate.Date != appointment.EndDate.Date) {
                    allConflicts.AddRange(appointment.GetConflictsWithOtherAppointments(multiDayAppointments));
                    multiDayAppointments.Add(appointment);
                }
            }

            var singleDayAppointmentsByDate = new Dictionary<DateTime, List<Appointment>>();
            foreach (var appointment in allAppointments) {
                if (appointment.StartDate.Date == appointment.EndDate.Date) {
                    var date = appointment.StartDate.Date;
                    if (singleDayAppointmentsByDate.ContainsKey(date)) {
                        allConflicts.AddRange(appointment.GetConflictsWithOtherAppointments(singleDayAppointmentsByDate[date]));
                    } else {
                        singleDayAppointmentsByDate.Add(date, new List<Appointment>());
                    }
                    singleDayAppointmentsByDate[date].Add(appointment);
                    allConflicts.AddRange(appointment.GetConflictsWithOtherAppointments(multiDayAppointments));
                }
            }
            return allConflicts;
        }

        public void CheckHasNoBlockingConflicts() {
            // Work-time mismatches and holidays are not blocking, so they never stop a save.
            var blockingConflicts = GetAllConflicts().Where(conflict => conflict.IsBlocking);
            if (blockingConflicts.Count() > 0) {
                throw new AppointmentConflictException(blockingConflicts);
            }
        }

        /// <summary>
        /// Checks against stored appointments overlapping this one's span; ignoreAppointment is
        /// skipped among them.
        /// </summary>
        public List<AppointmentConflict> GetAllConflicts(Appointment ignoreAppointment = null) => GetAllConflicts(SelectByTimespan(StartDate, EndDate), ignoreAppointment);

        public List<AppointmentConflict> GetAllConflicts(IEnumerable<Appointment> otherAppointments, Appointment ignoreAppointment = null) {
            var allConflicts = new List<AppointmentConflict>();

            // Standalone conflicts are added even when CanConflict is false, so a cancelled
            // all-day Work appointment still reports IsAllDay.
            allConflicts.AddRange(GetStandaloneConflicts());
            if (CanConflict) {
                allConflicts.AddRange(GetConflictsWithOtherAppointments(otherAppointments, ignoreAppointment));
            }
            return allConflicts;
        }

        public List<AppointmentConflict> GetStandaloneConflicts() {
            var allConflicts = new List<AppointmentConflict>();

            // Only Work appointments get standalone checks. The work-time model and holiday
            // calendar come from the start date alone, though IsWorkTime receives the full span.
            if (AppointmentType == AppointmentType.Work) {
                if (CanConflict) {
                    if (TherapistGuid.HasValue && !WorkTimeModel.IsWorkTime(Therapist.GetWorkTimeModelByDate(StartDate), StartDate, EndDate)) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.TherapistWorkTimeMismatch, this));
                    }

                    if (RoomGuid.HasValue && !WorkTimeModel.IsWorkTime(Room.GetWorkTimeModelByDate(StartDate), StartDate, EndDate)) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.RoomWorkTimeMismatch, this));
                    }

                    if (DateTimeHelper.GetSpecialDaysOfYear(StartDate.Year, Appointment.RegionInfo).IsHoliday(StartDate)) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.IsHoliday, this));
                    }
                }

                // IsAllDay is blocking, so an all-day Work appointment can never pass
                // CheckHasNoBlockingConflicts.
                if (AllDay) {
                    allConflicts.Add(new AppointmentConflict(AppointmentConflictType.IsAllDay, this));
                }
            }

            return allConflicts;
        }

        public List<AppointmentConflict> GetConflictsWithOtherAppointments(Appointment ignoreAppointment = null) => GetConflictsWithOtherAppointments(SelectByTimespan(StartDate, EndDate), ignoreAppointment);

        public List<AppointmentConflict> GetConflictsWithOtherAppointments(IEnumerable<Appointment> otherAppointments, Appointment ignoreAppointment = null) {
            var allConflicts = new List<AppointmentConflict>();

            if (CanConflict) {
                foreach (var otherAppointment in otherAppointments) {
                    if (otherAppointment != ignoreAppointment) {
                        allConflicts.AddRange(GetConflictsWithOtherAppointment(otherAppointment));
                    }
                }
            }

            return allConflicts;
        }

        public List<AppointmentConflict> GetConflictsWithOtherAppointment(Appointment otherAppointment) {
            var allConflicts = new List<AppointmentConflict>();

            // Overlap is strict, so back-to-back appointments don't clash: one ending at 10:00
            // against one starting at 10:00 gives EndDate > StartDate false. Both sides must be
            // able to conflict.
            if ((otherAppointment != this) && CanConflict && otherAppointment.CanConflict && (StartDate < otherAppointment.EndDate) && (EndDate > otherAppointment.StartDate)) {
                // Two Work appointments clash on a shared therapist or room unless that resource
                // allows double occupancy. They also clash on patients sharing a
                // NaturalPersonGuid, which catches the same person booked through different
                // therapists' patient records.
                if (AppointmentType == AppointmentType.Work && otherAppointment.AppointmentType == AppointmentType.Work) {
                    if (TherapistGuid != null && TherapistGuid == otherAppointment.TherapistGuid && !Therapist.AllowDoubleOccupancy) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.TherapistIsBusy, this, otherAppointment));
                    }

                    if (RoomGuid != null && RoomGuid == otherAppointment.RoomGuid && !Room.AllowDoubleOccupancy) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.RoomIsBusy, this, otherAppointment));
                    }

                    if (Patient != null && otherAppointment.Patient != null && Patient.NaturalPersonGuid == otherAppointment.Patient.NaturalPersonGuid) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.PatientIsBusy, this, otherAppointment));
                    }

                } else if ((AppointmentType == AppointmentType.Work && otherAppointment.AppointmentType == AppointmentType.Blocker) ||
                                                   (AppointmentType == AppointmentType.Blocker && otherAppointment.AppointmentType == AppointmentType.Work)) {
                    // Work against Blocker, in either order, clashes on a shared therapist or room
                    // regardless of double occupancy; other type pairs add nothing.
                    if (TherapistGuid != null && TherapistGuid == otherAppointment.TherapistGuid) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.TherapistIsBlocked, this, otherAppointment));
                    }

                    if (RoomGuid != null && RoomGuid == otherAppointment.RoomGuid) {
                        allConflicts.Add(new AppointmentConflict(AppointmentConflictType.RoomIsBlocked, this, otherAppointment));
                    }
                }
            }

            return allConflicts;
        }

        /// <summary>
        /// Requires write permission and a saved appointment, and links the tag only when Tags
        /// doesn't already contain it.
        /// </summary>
        public void AddTag(Tag tag) {
            CheckIsWritableByCurrentUser();
            if (IsNewObject) throw new InvalidOperationException("This object hasn't been saved yet.");
            if (!Tags.Contains(tag)) {
                tag.AddToAppointment(Guid.Value);
            }
        }

        public void RemoveTag(Tag tag) {
            CheckIsWritableByCurrentUser();
            if (IsNewObject) throw new InvalidOperationException("This object hasn't been saved yet.");
            tag.RemoveFromAppointment(Guid.Value);
        }

        public static List<Appointment> SelectByPatientGuid(Guid patientGuid) {
            return Select<Appointment>($"t.{PatientGuidField} = ?", patientGuid);
        }

        /// <summary>
        /// Covers one midnight to the next; with strict bounds, an appointment ending exactly at
        /// the first midnight is left out.
        /// </summary>
        public static List<Appointment> SelectByDate(DateTime date) => SelectByTimespan(date.Date, date.Date.AddDays(1));

        public static List<Appointment> SelectByTimespan(DateTime startDateTime, DateTime endDateTime) {
            // Reversed bounds are swapped rather than rejected. The query keeps any overlap, so
            // 10:00–11:00 is not returned for the span 11:00–12:00.
            if (startDateTime > endDateTime) {
                var temp = endDateTime;
                endDateTime = startDateTime;
                startDateTime = temp;
            }
            return Select<Appointment>($"t.{EndDateField} > ? AND t.{StartDateField} < ?", startDateTime, endDateTime);
        }

        protected override void BeforeInsert() {
            base.BeforeInsert();
            // Permission and blocking conflicts are checked before anything changes. A Work
            // appointment's patient is then swapped for that person's record under the assigned
            // therapist, which may create and save a new patient record.
            Therapist?.CheckIsWritableByCurrentUser();
            CheckHasNoBlockingConflicts();

            if (AppointmentType == AppointmentType.Work && Therapist != null && Patient != null) {
                PatientGuid = Patient.GetThisPatientForTherapist(Therapist).Guid;
            }

            // The flag is cleared only if another appointment actually took over the series start.
            if (IsSeriesStart && (AppointmentStatus == AppointmentStatus.Cancelled)) {
                if (SetNextAppointmentAsSeriesStart()) {
                    IsSeriesStart = false;
                }
            }
        }

        protected override void BeforeDelete() {
            base.BeforeDelete();
            // Deleting needs write permission, and a series start hands its role on first.
            CheckIsWritableByCurrentUser();
            if (IsSeriesStart) {
                SetNextAppointmentAsSeriesStart();
            }
        }

        public override void CopyPropertiesFrom(PersistencyBase other) {
            // Anything that isn't an Appointment is ignored. Copying needs write permission on
            // this appointment and on the source's therapist, both checked before
            // base.CopyPropertiesFrom runs.
            var otherAppointment = other as Appointment;
            if (otherAppointment != null) {
                CheckIsWritableByCurrentUser();
                if (otherAppointment.Therapist != null) otherAppointment.Therapist.CheckIsWritableByCurrentUser();
                base.CopyPropertiesFrom(other);
            }
        }
    }
}
