/*
 * Reply to adding a user to a calendar: a success flag plus error details.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.AddUserToCalendarReply
    /// </summary>
    public struct AddUserToCalendarReply
    {
        public bool userJoinedSuccessfully;
        public ErrorData errorData;
    }
}
