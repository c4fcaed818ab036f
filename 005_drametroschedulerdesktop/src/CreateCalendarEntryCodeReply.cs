/*
 * Returns a calendar entry code together with a user Guid and error details.
 */
using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.CreateCalendarEntryCodeReply
    /// </summary>
    public struct CreateCalendarEntryCodeReply
    {
        public string CalendarEntryCode;
        public Guid userGuid;
        public ErrorData errorData;
    }
}
