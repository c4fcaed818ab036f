/*
 * Reports whether an entry code is valid, a guest flag, a first and last name, and error details.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.ValidateCalendarEntryCodeReply
    /// </summary>
    public struct ValidateCalendarEntryCodeReply
    {
        public bool isValid;
        public bool isGuest;
        public string firstName;
        public string lastName;
        public ErrorData errorData;
    }
}
