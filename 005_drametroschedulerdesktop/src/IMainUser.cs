using System;

namespace drametro.scheduler.desktop
{
    public interface IMainUser
    {
        // allgemein
        string MainTherapistFirstName { get; }
        string MainTherapistLastName { get; }
        string MainTherapistUserName { get; }
        string MainTherapistEmail { get; }
        string MainTherapistPhone { get; }
        /// <summary>
        /// Null until the user has a server-side identity.
        /// </summary>
        Guid? MainTherapistGuid { get; }
        bool IsMainAdmin { get; }
        bool IsMainSecretary { get; }
        bool IsMainTherapist { get; }

        /// <summary>
        /// Nullable because not every user has a member id; CreateCalendarRequest needs an int.
        /// </summary>
        int? ThvMemberId { get; }
        // drametroUser
        string DRAMETROUserName { get;  }
        string DRAMETROUserPassword { get; }
        DateTime DRAMETROUserCreated { get; }
        /// <summary>
        /// Meaningful only when DRAMETROUserIsDeleted is true; otherwise default DateTime.
        /// </summary>
        DateTime DRAMETROUserDeleted { get; }
        bool DRAMETROUserExists { get; }
        bool DRAMETROUserIsDeleted { get; }

        // codierter DRAMETROUserContextLookupEntry
        string DRAMETROUserEntryCode { get; }

        // kalender
        CalendarDRAMETROUsers CalendarUsers { get; }
        /// <summary>
        /// überprüfe, ob der User einen Kalender hat
        /// </summary>
        bool CalendarExists { get; }
        #region Methoden

        /// <summary>
        /// Der anonym angalegte User hat seinen ersten Kalender angelegt
        /// => Kalender und Admin-User werden in der Datenbank gespeichert
        /// - MainUserData und com_db-Benutzereinstellungswerte auch in die Datenbank gespeichert
        /// </summary>
        /// <param name="ccR"></param>
        /// <param name="calendarEncryptionPassword"></param>
        void AddCalendarAndAdminUser(CreateCalendarReply ccR, string calendarEncryptionPassword);

        /// <summary>
        /// Speichert den Calendar_EntryCode, der gebraucht wird, um anderen Usern den Beitritt zu ermöglichen.
        /// Für den Calendar_EntryCode wird noch kein Zugriff von außen gebraucht, deshalb wird er 
        /// voreingestellt auf "xyz" gesetzt / ungültig gesetzt
        /// </summary>
        /// <param name="calendarEntryCodeReply"></param>
        void SaveCalendarEntryCode(CreateCalendarEntryCodeReply calendarEntryCodeReply);
        #endregion
    }
}
