/*
 * Holds a practice-database user's data, their online-calendar account and their calendars. The
 * derived class supplies and stores all data through the abstract On… members. The public methods
 * only forward to those members. CalendarUsers and CalendarExists query the derived class again on
 * every read.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Benutzer der Praxis-Datenbank mit seinem DRAMETRO-Zugang und seinen Kalendern. Die Ableitung
    /// (AccessUser) liest und schreibt die Daten; hier liegen die Werte und was daraus folgt.
    /// </summary>
    public abstract class MainUserBase : IMainUser
    {
        public string MainTherapistFirstName { get; protected set; }
        public string MainTherapistLastName { get; protected set; }
        public string MainTherapistUserName { get; protected set; }
        public string MainTherapistEmail { get; protected set; }
        public string MainTherapistPhone { get; protected set; }
        public Guid? MainTherapistGuid { get; protected set; }
        public abstract bool IsMainAdmin { get; }
        public abstract bool IsMainSecretary { get; }
        public abstract bool IsMainTherapist { get; }
        /// <summary>
        /// When this is null, MaintenanceServer.CreateCalendarWithAdminUser sends 0 as the member
        /// id.
        /// </summary>
        public int? ThvMemberId { get; protected set; }
        public int DefaultRoomID { get; protected set; }
        public MigrationState MigrationState { get; protected set; }

        public string DRAMETROUserName { get; protected set; }
        public string DRAMETROUserPassword { get; protected set; }
        public DateTime DRAMETROUserCreated { get; protected set; }
        public DateTime DRAMETROUserDeleted { get; protected set; }
        /// <summary>
        /// Only the user name decides this; a password is not required. Both null and "" count as
        /// no account.
        /// </summary>
        public bool DRAMETROUserExists => !string.IsNullOrEmpty(DRAMETROUserName);
        /// <summary>
        /// default(DateTime), i.e. DateTime.MinValue, means not deleted. Any other value counts as
        /// a deletion time.
        /// </summary>
        public bool DRAMETROUserIsDeleted => DRAMETROUserDeleted != default(DateTime);
        public string DRAMETROUserEntryCode { get; protected set; }

        /// <summary>
        /// Bei jedem Zugriff neu gelesen, damit ein eben angelegter Kalender sofort dazugehört.
        /// </summary>
        public CalendarDRAMETROUsers CalendarUsers => new CalendarDRAMETROUsers(OnGetCalendarUsers());
        /// <summary>
        /// Each read builds a fresh list through OnGetCalendarUsers, so checking this and then
        /// reading CalendarUsers queries twice.
        /// </summary>
        public bool CalendarExists => CalendarUsers.Count > 0;

        /// <summary>
        /// MaintenanceExecutorBase calls this only when the server's reply reports
        /// isCalendarCreated.
        /// </summary>
        public void AddCalendarAndAdminUser(CreateCalendarReply ccR, string calendarEncryptionPassword)
        {
            OnAddCalendarWithAdminUser(ccR, calendarEncryptionPassword);
        }

        public void SaveCalendarEntryCode(CreateCalendarEntryCodeReply calendarEntryCodeReply)
        {
            OnSaveCalendarEntryCode(calendarEntryCodeReply);
        }

        /// <summary>
        /// These are protected internal so that MaintenanceExecutorBase can call
        /// OnAddedUserToCalendar directly after a successful join.
        /// </summary>
        protected internal abstract IEnumerable<CalendarDRAMETROUser> OnGetCalendarUsers();
        protected internal abstract void OnAddCalendarWithAdminUser(CreateCalendarReply ccR, string calendarEncryptionPassword);
        protected internal abstract void OnSaveCalendarEntryCode(CreateCalendarEntryCodeReply calendarEntryCodeReply);
        protected internal abstract void OnAddedUserToCalendar(Guid dbGuid, string calendarEntryCode);
        internal abstract void SetMigrationState(MigrationState migrationState);
        public abstract int GetAppointmentCountToMigrate();
    }
}
