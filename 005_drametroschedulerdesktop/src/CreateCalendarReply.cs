/*
 * Reports whether a calendar was created, with its data, a user Guid and error details.
 */
using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.CreateCalendarReply
    /// </summary>
    public struct CreateCalendarReply
    {
        public bool isCalendarCreated;
        public CalendarData CalendarData;
        public Guid userGuid;
        public ErrorData errorData;
    }
}
