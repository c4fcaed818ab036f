using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Führt die Schritte des Einrichtungs-Assistenten aus: fragt den Wartungsserver und hält die
    /// Antworten beim Benutzer fest. Wo die Daten liegen (die Praxis-Datenbank), weiß die Ableitung.
    /// Lehnt der Server ab, kommt seine Meldung als CalendarInitializeException.
    /// </summary>
    internal abstract class MaintenanceExecutorBase : IMaintenanceExecutor
    {
        internal const string NOT_UNIQUE_NAME = "Dieser Benutzername ist bereits vergeben. Bitte wähle einen anderen.";

        protected MaintenanceExecutorBase(MainUserBase mainUser)
        {
            MainUser = mainUser;
        }

        protected MainUserBase MainUser { get; }

        protected IMaintenanceServer Server => MaintenanceServer.GetMaintenanceServer();

        /// <summary>
        /// Ein schon angelegter Zugang wird beim Server nicht noch einmal angelegt; einen vergebenen
        /// Namen lehnt der Server mit seiner Meldung ab.
        /// </summary>
        public bool CreateUser(string drametroUserName, string drametroUserPwd)
        {
            if (!MainUser.DRAMETROUserExists)
            {
                Server.CreateUser(MainUser, drametroUserName, drametroUserPwd);
            }
            return OnCreateUser(drametroUserName, drametroUserPwd);
        }

        public bool CreateCalendarWithAdminUser(string calendarDisplayName, string calendarEncryptionPassword)
        {
            CreateCalendarReply reply = Server.CreateCalendarWithAdminUser(MainUser, calendarDisplayName, calendarEncryptionPassword);
            if (reply.isCalendarCreated)
            {
                MainUser.AddCalendarAndAdminUser(reply, calendarEncryptionPassword);
            }
            return reply.isCalendarCreated;
        }

        public CreateCalendarEntryCodeReply GetCalendarEntryCode()
        {
            CreateCalendarEntryCodeReply reply = Server.GetCalendarEntryCode(MainUser);
            MainUser.SaveCalendarEntryCode(reply);
            return reply;
        }

        public ValidateCalendarEntryCodeReply ValidateCalendarEntryCode(string calendarEntryCode)
        {
            return Server.ValidateCalendarEntryCode(MainUser, calendarEntryCode);
        }

        /// <summary>
        /// Tritt dem Kalender der Praxis bei.
        /// </summary>
        public void AddUserToCalendar(string calendarEntryCode, CalendarUserRole joiningUserRole)
        {
            Guid dbGuid = OnGetCalendarGuid();
            if (Server.AddUserToCalendar(MainUser, dbGuid, calendarEntryCode, joiningUserRole).userJoinedSuccessfully)
            {
                MainUser.OnAddedUserToCalendar(dbGuid, calendarEntryCode);
            }
        }

        public bool DeleteUser(string drametroUserName)
        {
            throw new NotSupportedException("Der Wartungsserver bietet keine Anfrage zum Löschen eines Benutzers.");
        }

        public bool RemoveUserFromCalendar(string drametroUserName, string drametroUserPwd)
        {
            throw new NotSupportedException("Der Wartungsserver bietet keine Anfrage zum Entfernen aus einem Kalender.");
        }

        /// <summary>
        /// Legt den Zugang in der Praxis-Datenbank an.
        /// </summary>
        protected abstract bool OnCreateUser(string drametroUserName, string drametroUserPwd);

        /// <summary>
        /// Der Kalender der Praxis, dem beigetreten wird.
        /// </summary>
        protected abstract Guid OnGetCalendarGuid();
    }
}
