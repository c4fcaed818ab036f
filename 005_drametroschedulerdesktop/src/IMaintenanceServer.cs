/*
 * Declares maintenance calls, five of which take an IMainUser. UpdateUser takes LoginData instead,
 * and IsUserNameUnique and the name-based CreateUser overload take no user. The calendar calls
 * return reply structs that carry ErrorData, while both CreateUser overloads return nothing.
 */
using System;

namespace drametro.scheduler.desktop
{
    public interface IMaintenanceServer
    {
        AddUserToCalendarReply AddUserToCalendar(IMainUser userData, Guid dbGuid, string calendarEntryCode, CalendarUserRole joiningUserRole);
        CreateCalendarReply CreateCalendarWithAdminUser(IMainUser userData, string calendarDisplayName, string calendarEncryptionPassword);
        void CreateUser(IMainUser userData, string drametroUserName, string drametroUserPwd);
        void CreateUser(string firstName, string lastName, string drametroUserName, string drametroUserPwd);
        CreateCalendarEntryCodeReply GetCalendarEntryCode(IMainUser userData);
        bool IsUserNameUnique(string userName);
        bool UpdateUser(LoginData loginData, string firstName, string lastName);
        ValidateCalendarEntryCodeReply ValidateCalendarEntryCode(IMainUser userData, string calendarEntryCode);
    }
}
