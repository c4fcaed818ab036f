/*
 * Asks to create a calendar with a login, display name, member id and encryption password.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Request.CreateCalendarRequest
    /// </summary>
    public struct CreateCalendarRequest
    {
        public LoginData loginData;
        public string calendarDisplayName;
        public int thvMemberId;
        public string calendarEncryptionPassword;
    }
}
