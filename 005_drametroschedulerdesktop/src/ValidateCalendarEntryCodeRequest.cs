/*
 * Sends a login together with an entry code whose validity is to be checked.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Request.ValidateCalendarEntryCodeRequest
    /// </summary>
    public struct ValidateCalendarEntryCodeRequest
    {
        public LoginData loginData;
        public string calendarEntryCode;
    }
}
