/*
 * Declares account and calendar maintenance actions that take plain names, passwords and codes
 * rather than a user object. Results come back as booleans or reply structs, except
 * AddUserToCalendar, which returns nothing.
 */
namespace drametro.scheduler.desktop
{
    public interface IMaintenanceExecutor
    {
        bool CreateUser(string drametroUserName, string drametroUserPwd);
        bool DeleteUser(string drametroUserName);
        bool CreateCalendarWithAdminUser(string calendarDisplayName, string calendarEncryptionPassword);
        CreateCalendarEntryCodeReply GetCalendarEntryCode();
        ValidateCalendarEntryCodeReply ValidateCalendarEntryCode(string calendarEntryCode);
        void AddUserToCalendar(string calendarEntryCode, CalendarUserRole joiningUserRole);
        bool RemoveUserFromCalendar(string drametroUserName, string drametroUserPwd);
    }
}
