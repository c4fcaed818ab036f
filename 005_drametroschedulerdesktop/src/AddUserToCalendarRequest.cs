/*
 * Request to join a calendar, carrying a login, the calendar's entry code and Guid, and the
 * requested role.
 */
using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Request.AddUserToCalendar
    /// </summary>
    public struct AddUserToCalendarRequest
    {
        public LoginData loginData;
        public string calendarEntryCode;
        public Guid calendarGuid;
        public CalendarUserRole joiningUserRole;
    }
}
