/*
 * Asks for a calendar entry code, identified only by login data.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Request.CreateCalendarEntryCode
    /// </summary>
    public struct CreateCalendarEntryCodeRequest
    {
        public LoginData loginData;
    }
}
